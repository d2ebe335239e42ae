namespace FastReport.Reporting.Shared
{
    using System.Linq;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://reports-host.example/reports")]
    public class Parameter : IReportsRootSink, System.ComponentModel.INotifyPropertyChanged
    {
        private string nameField;

        private string keyField;

        private ParameterTypString typField;

        private string queryFileField;

        private int sortField;

        public Parameter()
        {

        }

        [XmlIgnore]
        public FastReport.Reporting.Shared.Collections.KeyValueCollection AvailableValues
        {
            get
            {
                if (_availableValues == null)
                    _availableValues = new FastReport.Reporting.Shared.Collections.KeyValueCollection();
                return _availableValues;
            }
            set { _availableValues = value; }
        }
        FastReport.Reporting.Shared.Collections.KeyValueCollection _availableValues = null;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [XmlIgnore]
        public string CurrentValues
        {
            get
            {
                return CurrentKeyValues.GetKeyString();
            }
            set
            {
                if (CurrentValues.Equals(value))
                    return;
                var found = AvailableValues.Select(value);
                if (found.Any())
                {
                    CurrentKeyValues = found;
                }
                else if (isHidden)
                {
                    var newKv = new FastReport.Reporting.Shared.Base.KeyValue { Key = decimal.Parse(value), Value = value };
                    CurrentKeyValues = new FastReport.Reporting.Shared.Collections.KeyValueCollection { newKv };
                    AvailableValues.Add(newKv);
                }
            }
        }
        
        [XmlIgnore]
        public bool isHidden { get { return Typ == ParameterTypString.Hidden; } }

        FastReport.Reporting.Shared.Collections.IKeyValueCollection _currentKeyValues = null;
        
        [XmlIgnore]
        public FastReport.Reporting.Shared.Collections.IKeyValueCollection CurrentKeyValues 
        {
            get {
                if (_currentKeyValues == null) 
                    return new FastReport.Reporting.Shared.Collections.KeyValueCollection();
                else 
                    return _currentKeyValues;
            }
            set
            {
                var currentKeyValues = value ?? new FastReport.Reporting.Shared.Collections.KeyValueCollection();
                if (_currentKeyValues != null && _currentKeyValues.GetKeyString().Equals(currentKeyValues.GetKeyString())) return;
                SetCurrentKeyValue(currentKeyValues);
            }
        }

        void SetCurrentKeyValue(FastReport.Reporting.Shared.Collections.IKeyValueCollection val)
        {
            var availableKeyValues = AvailableValues.Select(val);

            if (availableKeyValues != null)
            {
                _currentKeyValues = val;
            }
            else
            {
                if (AvailableValues.Any())
                {
                    _currentKeyValues = AvailableValues;

                }
            }
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CurrentKeyValues"));
            
        }
        
        public void Refresh(ParameterCollection parameters)
        {
            if (isHidden)
                return;
            var url = Root.GetQueryURI(this.QueryFile, parameters);
            
            var resp = FastReport.Reporting.Base.WebDownload.DownloadString(url);
            var valTexts = new ValueTextCollection(FastReport.Reporting.Base.XML.SerialisationBase<System.Data.DataTable>.FromString(resp));
            var listValues = valTexts.ToList()
                .Select(x => new FastReport.Reporting.Shared.Base.KeyValue(x.Value, x.Text));

            AvailableValues.Sync( 
                listValues.ToList(), true, true);

            if (!CurrentKeyValues.Any() 
                && AvailableValues.Any())
                CurrentKeyValues = new FastReport.Reporting.Shared.Collections.KeyValueCollection() { AvailableValues.First() };

        }

        [XmlIgnore]
        public IReportsRoot Root { get; internal set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ParameterTypString Typ
        {
            get
            {
                return this.typField;
            }
            set
            {
                this.typField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string QueryFile
        {
            get
            {
                return this.queryFileField;
            }
            set
            {
                this.queryFileField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Sort
        {
            get
            {
                return this.sortField;
            }
            set
            {
                this.sortField = value;
            }
        }
        public override bool Equals(object obj)
        {
            var conv = obj as Parameter;
            if (conv == null)
                return false;
            return this.Key == conv.Key;
        }

        public override int GetHashCode()
        {
            return (this.Key ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", Name, CurrentKeyValues.ToString());
        }
    }
}
