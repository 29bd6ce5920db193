/*
 * Unit tests that fix how XmlHelper adds, lists, looks up by old version or by key, modifies and
 * removes entries. xUnit builds a new class instance per test, so the constructor resets the data
 * file to an empty Data root before each one. Add and AssertEntry shorten the setup and the
 * checks, and parallel runs are off because all tests share that file.
 */
using System;
using System.IO;
using XMLData;
using Xunit;

// Every test rewrites the one data file beside the test executable.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XMLData.Tests
{
    public class XmlHelperTests
    {
        /// <summary>
        /// WriteAllText does not create the Temp folder, so it must already exist beside the test
        /// executable.
        /// </summary>
        public XmlHelperTests()
        {
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Temp", "GarraTixUpdate.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Data />\n");
        }

        private static void Add(string oldVersion, string newVersion, string filePath)
        {
            XmlHelper.AddXML(new RARFile { OldVersion = oldVersion, NewVersion = newVersion, FilePath = filePath });
        }

        /// <summary>
        /// Passing null for all three values checks for the empty RARFile that a failed lookup is
        /// expected to return.
        /// </summary>
        private static void AssertEntry(RARFile rar, string oldVersion, string newVersion, string filePath)
        {
            Assert.Equal(oldVersion, rar.OldVersion);
            Assert.Equal(newVersion, rar.NewVersion);
            Assert.Equal(filePath, rar.FilePath);
        }

        [Fact]
        public void AddXML_AppendsEntriesThatGetAllXMLListsInFileOrder()
        {
            Add("1.0", "2.0", "pkg/a.rar");
            Add("2.0", "3.0", "pkg/b.rar");

            var all = XmlHelper.GetAllXML();

            Assert.Equal(2, all.Count);
            AssertEntry(all[0], "1.0", "2.0", "pkg/a.rar");
            AssertEntry(all[1], "2.0", "3.0", "pkg/b.rar");
        }

        [Fact]
        public void GetXML_FindsTheLastEntryWithTheOldVersion_AndAMissGivesAnEmptyRARFile()
        {
            Add("1.0", "2.0", "pkg/a.rar");
            Add("1.0", "3.0", "pkg/c.rar");
            Add("2.0", "3.0", "pkg/b.rar");

            // Two entries start at 1.0, and the later one, 1.0 to 3.0, is expected to win.
            AssertEntry(XmlHelper.GetXML("1.0"), "1.0", "3.0", "pkg/c.rar");
            AssertEntry(XmlHelper.GetXML("9.9"), null, null, null);
        }

        [Fact]
        public void GetXMLByName_FindsTheEntryByItsKey()
        {
            Add("1.0", "2.0", "pkg/a.rar");
            Add("1.0", "3.0", "pkg/c.rar");

            AssertEntry(XmlHelper.GetXMLByName("1.0To2.0"), "1.0", "2.0", "pkg/a.rar");
        }

        [Fact]
        public void ModifyXML_RewritesEveryEntryWithTheOldKey_KeyIncluded()
        {
            Add("1.0", "2.0", "pkg/a.rar");
            Add("2.0", "3.0", "pkg/b.rar");
            Add("1.0", "2.0", "pkg/a.rar");

            // The selector leaves FilePath null, so the match is expected to rest on the versions
            // alone.
            XmlHelper.ModifyXML(new RARFile { OldVersion = "1.0", NewVersion = "2.0" },
                new RARFile { OldVersion = "1.5", NewVersion = "2.5", FilePath = "pkg/d.rar" });

            // The old key must stop resolving, so the versions themselves change, not only the
            // path.
            AssertEntry(XmlHelper.GetXMLByName("1.0To2.0"), null, null, null);
            AssertEntry(XmlHelper.GetXMLByName("1.5To2.5"), "1.5", "2.5", "pkg/d.rar");
            var all = XmlHelper.GetAllXML();
            // Both duplicates, at positions 0 and 2, change in place and keep their order.
            AssertEntry(all[0], "1.5", "2.5", "pkg/d.rar");
            AssertEntry(all[1], "2.0", "3.0", "pkg/b.rar");
            AssertEntry(all[2], "1.5", "2.5", "pkg/d.rar");
        }

        [Fact]
        public void RemoveXML_RemovesEveryEntryWithTheKey_EvenAdjacentOnes()
        {
            // Identical adjacent entries check that removing one does not skip the next.
            Add("1.0", "2.0", "pkg/a.rar");
            Add("1.0", "2.0", "pkg/a.rar");
            Add("2.0", "3.0", "pkg/b.rar");

            XmlHelper.RemoveXML("1.0To2.0");

            var all = XmlHelper.GetAllXML();
            Assert.Single(all);
            AssertEntry(all[0], "2.0", "3.0", "pkg/b.rar");
        }
    }
}
