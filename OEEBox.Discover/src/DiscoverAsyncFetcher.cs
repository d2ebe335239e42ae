/*
 * Polls every box in a shared binding list over HTTP on a background thread and reports each
 * answer, or each failure, through the OnDiscover event. Start creates the worker thread. The
 * worker snapshots the list on each pass, sleeps about 10 ms, and queries the boxes only on every
 * 501st pass. Stop sets a flag, then waits for the worker to clear _running before it gives up and
 * aborts the thread. Dispose calls Stop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using OEEBox.Discover.Business;
using VelbeNia.OEEBox.Base;

namespace OEEBox.Discover
{
    public class DiscoverAsyncFetcher: IDisposable
    {
        BindingList<OEEBoxItem> _discoverList;
        SynchronizationContext _context;

        #region Constructor

        public DiscoverAsyncFetcher(BindingList<OEEBoxItem> discoverList, SynchronizationContext context)
        {
            _discoverList = discoverList;
            _context = context;
        }

        #endregion

        #region Private Variables
        private Thread workerThread;
        bool _running = true;
        bool _stop = false;
        #endregion

        public event EventHandler<DiscoverEventArgs> OnDiscover = null;

        #region Start Stop Thread
        /// <summary>
        /// Start the thread
        /// </summary>
        public void Start()
        {
            // A second Start call keeps the existing worker instead of creating another.
            if (workerThread != null) return;
            _stop = false;
            workerThread = new Thread(threadCode);
            workerThread.Start();
        }

        /// <summary>
        /// Stop the thread
        /// </summary>
        public void Stop()
        {
            if (workerThread == null) return;
            _stop = true;
            int i = 0;
            int max = 500;
            // Waits up to 500 rounds of 10 ms, about five seconds, for the worker to leave its
            // loop and clear _running.
            while (_running && (i++) < max)
                Thread.Sleep(10);
            // Reaching max means the worker did not finish within the wait, so the thread is
            // aborted.
            if (i >= max)
            {
                workerThread.Abort();
                Thread.Sleep(100);
            }
            // Clearing the reference lets a later Start create a fresh worker.
            workerThread = null;
        }

    
        #endregion

        #region Thread Code
        /// <summary>
        /// Thread code discover devices
        /// </summary>
        private void threadCode()
        {
            int counter = 0;
            _running = true;
            while (!_stop)
            {
                // Copies the list so that changes made to the binding list during the slow
                // requests do not disturb the foreach.
                List<OEEBoxItem> list = _discoverList.ToList();
                // The comparison happens before the increment, so the first poll runs on pass 501.
                // The reset to 0 then repeats that every 501 passes.
                if (counter++ == 500)
                {
                    counter = 0;
                    foreach (OEEBoxItem item in list)
                    {
                        using (HttpClient client = new HttpClient())
                        {
                            try
                            {
                                // Blocks the worker thread until the box answers or the request
                                // fails.
                                string result = client.GetStringAsync($"http://{item.IP}/discover").Result;
                                if (string.IsNullOrEmpty(result))
                                    throw new Exception("invalid answer (empty)");
                                // The reply is read as lines of key=value pairs. For example, a
                                // line "dns=box1" yields dns "box1". dns and device are required,
                                // while name and version are optional.
                                string[] parts = result.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                                string dns = parts.Where(t => t.StartsWith("dns=", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                                string name = parts.Where(t => t.StartsWith("name=", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                                string device = parts.Where(t => t.StartsWith("device=", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                                string version = parts.Where(t => t.StartsWith("version=", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                                if (string.IsNullOrEmpty(dns) || string.IsNullOrEmpty(device))
                                    throw new Exception("invalid answer (missing token)");
                                // Keeps everything after the first '=', so a value may itself
                                // contain '='.
                                dns = dns.Substring(dns.IndexOf('=') + 1);
                                device = device.Substring(device.IndexOf('=') + 1);
                                // A missing name line falls back to the dns value.
                                if(!string.IsNullOrEmpty(name))
                                    name = name.Substring(name.IndexOf('=') + 1);
                                else
                                    name = dns;

                                // A box without a version line reports an empty version.
                                version = version == null ? string.Empty : version.Substring(version.IndexOf('=') + 1);

                                if (OnDiscover != null)
                                    OnDiscover(this, new DiscoverEventArgs(dns, version, name, device, item.IP, true));
                            }
                            catch (ThreadAbortException)
                            {
                                // An abort from Stop ends the polling loop.
                                _stop = true;
                            }
                            catch (Exception)
                            {
                                // On any failure, the item's stored values are reported with
                                // false, so a listener can tell an unreachable box from a fresh
                                // answer.
                                if (OnDiscover != null)
                                    OnDiscover(this, new DiscoverEventArgs(item.HostName, item.Version, item.Name, item.Typ, item.IP, false));
                            }
                        }
                            
                    }
                }
                Thread.Sleep(10);
            }
            // Lets the wait loop in Stop return early.
            _running = false;
        }
        #endregion
   
        public void Dispose()
        {
            Stop();
        }
    }
}
