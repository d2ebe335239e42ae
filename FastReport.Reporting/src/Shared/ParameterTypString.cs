namespace FastReport.Reporting.Shared {

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://reports-host.example/reports")]
	public enum ParameterTypString {
		
		MultiDropDownQuery,
		
		DropDownQuery,
		
		NumberField,
		
		Hidden,
	}
}
