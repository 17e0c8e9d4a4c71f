/*
 * Holds a project's ID and name and renders them as a labelled multi-line text block, with a
 * newline after every line, including the last.
 */
using System;

namespace XRechnungCore
{
    public class XRechnungProjectInfo
    {
        public string ID { get; set; }
        public string Name { get; set; }

        public XRechnungProjectInfo(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public override string ToString()
        {
            return "Projekt Informationen" + Environment.NewLine 
                + "ID: " + ID + Environment.NewLine 
                + "Name: " + Name + Environment.NewLine;
        }
    }
}
