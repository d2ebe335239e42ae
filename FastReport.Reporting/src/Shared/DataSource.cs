namespace FastReport.Reporting.Shared {
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://reports-host.example/reports")]
    public class DataSource: IReportsRootSink {
        
        private string nameField;
        
        private string queryFileField;

        public void LoadData(ParameterCollection parameters)
        {
            string data = string.Empty;
            try
            {
                System.Uri uri = Root.GetQueryURI(this.QueryFile, parameters);
                data = FastReport.Reporting.Base.WebDownload.DownloadString(uri);
                this.DataTable = FastReport.Reporting.Base.XML.SerialisationBase<System.Data.DataTable>.FromString(data);
            }
            catch (System.Exception exp1)
            {
                Exception exp2 = null;
                try
                {
                    exp2 = FastReport.Reporting.Base.ExceptionExtension.FromXmlString(data);
                }
                catch
                {
                    //data maybe not a ReportException but text
                    //throw second exception or exp1
                }
                if(exp2 != null) throw exp2;
                throw exp1;
            }
        }

        [XmlIgnore]
        public System.Data.DataTable DataTable{ get; private set;}

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IReportsRoot Root{ get;internal set;}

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
        public string QueryFile {
            get {
                return this.queryFileField;
            }
            set {
                this.queryFileField = value;
            }
        }
    }
}
