/*
 * Exercises each XmlHelper call in order: three chained updates are added, two lookups are
 * printed, the 1.2To2.0 entry is rewritten and 1.0To1.1 is removed, then the remaining entries are
 * listed.
 */
using System;
using XMLData;

// Calls each XmlHelper job once on made-up updates, on the data file beside this program.
XmlHelper.AddXML(new RARFile { OldVersion = "1.0", NewVersion = "1.1", FilePath = "updates/1.0To1.1.rar" });
XmlHelper.AddXML(new RARFile { OldVersion = "1.1", NewVersion = "1.2", FilePath = "updates/1.1To1.2.rar" });
XmlHelper.AddXML(new RARFile { OldVersion = "1.2", NewVersion = "2.0", FilePath = "updates/1.2To2.0.rar" });

Print("GetXML(\"1.1\")", XmlHelper.GetXML("1.1"));
Print("GetXMLByName(\"1.2To2.0\")", XmlHelper.GetXMLByName("1.2To2.0"));

// Only the versions of the first argument are set, as they form the key, so 1.2To2.0 becomes
// 1.2To1.3.
XmlHelper.ModifyXML(new RARFile { OldVersion = "1.2", NewVersion = "2.0" },
    new RARFile { OldVersion = "1.2", NewVersion = "1.3", FilePath = "updates/1.2To1.3.rar" });
XmlHelper.RemoveXML("1.0To1.1");

Console.WriteLine("GetAllXML() after ModifyXML and RemoveXML:");
foreach (RARFile rar in XmlHelper.GetAllXML())
{
    Print("  entry", rar);
}

static void Print(string label, RARFile rar)
{
    Console.WriteLine($"{label}: {rar.OldVersion} -> {rar.NewVersion}, {rar.FilePath}");
}
