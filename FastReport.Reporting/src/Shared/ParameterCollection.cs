using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;

using FastReport.Reporting.Base.Collection;

namespace FastReport.Reporting.Shared
{
    /// <summary>
    /// Parameter is an autodependend Group of Parameters.
    /// The parameter are sorted in the List.
    /// If an Value of one Parameter are change later Parameters aktualskize the 
    /// possible values
    /// </summary>
    public class ParameterCollection : FastReport.Reporting.Base.Collection.BindingList<Parameter>
    {
        /// <summary>
        /// Suppresses dependent refreshes while the constructor runs, since it already calls
        /// Refresh once for all parameters.
        /// </summary>
        private bool initalizing = true;
        private Dictionary<string, Parameter> byKey;

        public ParameterCollection(Parameter[] parameters)
        {
            this.byKey = new Dictionary<string, Parameter>();
            // A null array gives an empty collection with no key lookup entries.
            if (parameters == null) return;

            //Create internal byKey Dictionary for faster Key lookup
            foreach (Parameter p in parameters.OrderBy(p => p.Sort))
            {
                // Keys are compared case-insensitively; two keys differing only in case make Add
                // throw.
                this.byKey.Add(p.Key.ToLower(), p);
                p.PropertyChanged += new PropertyChangedEventHandler(onParameterPropertyChanged);
            }

            // Items are kept in Sort order, so a parameter is refreshed after every parameter that
            // sorts before it.
            this.AddRange(parameters.OrderBy(p => p.Sort).ToList<Parameter>());
            this.Refresh();
            this.initalizing = false;
        }

        /// <summary>
        /// Refresh all Parameters in this Collection
        /// </summary>
        public void Refresh()
        {
            this.ForEach(p => { p.Refresh(this); });
        }

        /// <summary>
        /// Refresh following Parameters on conditions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (initalizing) return;

            Parameter pchanged = sender as Parameter;

            // Only parameters with a higher Sort are refreshed, so dependencies must point from
            // later to earlier parameters.
            foreach (Parameter p in this.Where(p => p.Sort > pchanged.Sort))
            {
                p.Refresh(this);
            }
        }

        public Parameter GetByKey(string key)
        {
           // Throws KeyNotFoundException for an unknown key; use ContainsKey first.
           return this.byKey[key.ToLower()];
        }

        public bool ContainsKey(string key)
        {
            return byKey.ContainsKey(key.ToLower());
        }

         public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            this.ForEach((p) => sb.AppendFormat("{0}={1}\r\n", p.Key, p.CurrentValues));
            return sb.ToString();
        }
    }
}
