namespace FastReport.Reporting.Shared {
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://reports-host.example/reports")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://reports-host.example/reports", IsNullable=false)]
    public class Reports: IReportsRoot {
        
        private Folder[] folderField;
        
        private string queryURIField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Folder")]
        public Folder[] Folder {
            get {
                return this.folderField;
            }
            set {
                this.folderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string QueryURI {
            get {
                return this.queryURIField;
            }
            set {
                this.queryURIField = value;
            }
        }
        public static Reports Load(System.IO.FileInfo file)
        {
            var r = FastReport.Reporting.Base.XML.SerialisationBase<Reports>.FromFile(file);
            r.ReportSource = file.FullName;
            r.setRoot();
            return r;
        }

        public static Reports Load(System.Uri uri)
        {
            string data = FastReport.Reporting.Base.WebDownload.DownloadString(uri);
            var r = FastReport.Reporting.Base.XML.SerialisationBase<Reports>.FromString(data);
            r.ReportSource = uri.ToString();

            r.setRoot();
            return r;
        }

        private void setRoot()
        {
            foreach (var f in this.Folder)
            {
                foreach (var r in f.Report)
                {
                    r.Root = this;
                    foreach (var ds in r.DataSources ?? new DataSource[0])
                    {
                        ds.Root = this;
                    }
                    if (r.Parameters != null)
                    {
                        foreach (var p in r.Parameters)
                        {
                            p.Root = this;
                        }
                    }
                }
            }
        }

        private string _reportSource = string.Empty;
        [XmlIgnore]
        public string ReportSource
        {
            get
            {
                return _reportSource;
            }
            private set
            {
                this._reportSource = value;
            }
        }

        public Uri GetReportURI(string relativUri)
        {
            return new Uri(new Uri(this.ReportSource), relativUri);
        }
        public Uri GetQueryURI(string dalFileName, ParameterCollection parameter)
        {
            string host = new Uri(this.ReportSource).Host;
            string queryURI = QueryURI.Replace("{ip}", host);

            return UriHelper.Build(queryURI, dalFileName, "xml", parameter, false);
        }

        #region work methodes
        private Dictionary<string, Report> _reportByID = null;

        public Report GetByID(string reportID)
        {
            if (_reportByID == null)
            {
                _reportByID = new Dictionary<string, Report>();
                foreach (Folder f in this.Folder)
                {
                    foreach (Report r in f.Report)
                    {
                        if (_reportByID.ContainsKey(r.ID)) throw new Exception("Error in ReportDefinition - Duplicated report-id: " + r.ID);
                        _reportByID[r.ID] = r;
                    }
                }
            }
            if(_reportByID.ContainsKey(reportID) == false) throw new Exception("Report not found. ID=" + reportID);
            return _reportByID[reportID];
        }
        #endregion
    }

}
