namespace FastReport.Reporting.Shared {
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://reports-host.example/reports")]
    public class Report: IReportsRootSink {
        
        private DataSource[] dataSourcesField;
        
        private Parameter[] parametersField;
        
        private string nameField;
        
        private string idField;
        
        private string descriptionField;
        
        private string templateField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IReportsRoot Root{ get;internal set;}

        public FastReport.Report LoadDataAndPrepareReport()
        {
            FastReport.Utils.RegisteredObjects.AddConnection(typeof(FastReport.Data.DALConnection));

            FastReport.Report r = LoadReportDefinition();
            
            foreach (var v in this.DataSources ?? new DataSource[0])
            { 
                v.LoadData(this.ParameterCollection);
            }

            r.Dictionary.DataSources.Clear();
            foreach (var v in this.DataSources ?? new DataSource[0])
            {
                r.RegisterData(v.DataTable, v.Name);
                FastReport.Data.DataSourceBase dataSource = r.GetDataSource(v.Name);
                if (dataSource == null) throw new Exception("Datasource does not exists in Report: " + v.Name);
                dataSource.Enabled = true;
            }
            
            r.Prepare();
            return r;
        }

        private FastReport.Report LoadReportDefinition()
        {
            string source = FastReport.Reporting.Base.WebDownload.DownloadString(this.Root.GetReportURI(this.Template));
            return FastReport.Report.FromString(source);
        }

        ParameterCollection _parameterCollection = null;

        [XmlIgnore]
        public ParameterCollection ParameterCollection
        {
            get
            {
                if (_parameterCollection == null)
                    _parameterCollection = new ParameterCollection(this.Parameters);
                return _parameterCollection;
            }

        }
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DataSource[] DataSources {
            get {
                return this.dataSourcesField;
            }
            set {
                this.dataSourcesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Parameter[] Parameters {
            get {
                return this.parametersField;
            }
            set {
                this.parametersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
    }
}
