/*
 * An attribute that holds one link string. Text returns the same value as Link.
 */
using System;

namespace FastReport.Reporting.Shared
{
    public class HelpLinkAttribute:Attribute
    {
        public HelpLinkAttribute(string Link)
        {
            this.Link = Link;
        }
        public string Link { get;set;}
        public string Text
        {
            get
            {
                return Link;
            }
        }
    }
}
