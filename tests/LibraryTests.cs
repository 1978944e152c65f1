/*
 * Tests three library types without a running site: how KeyWord orders by frequency, how the
 * DefaultFieldValue marker is found through an overriding property, and whether a ModelInfo
 * survives a trip through XmlSerializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Jalterel.CMS.Web.Admin.SharedModelsService;
using Jalterel.CMS.WebControls.Core;
using Jalterel.Plugin.KeyWords.Common;
using Xunit;

namespace Security.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void KeywordsSortByFrequencyAsThemselvesAndAsAComparer()
        {
            var words = new List<KeyWord> { new KeyWord { ID = "c", Frequency = 9 }, new KeyWord { ID = "a", Frequency = 1 }, new KeyWord { ID = "b", Frequency = 5 } };
            // Sort with no comparer uses KeyWord's own comparison. Frequencies 9, 1, 5 give the
            // ascending order 1, 5, 9, which is a, b, c.
            words.Sort();
            Assert.Equal("abc", string.Concat(words.Select(w => w.ID)));

            words.Reverse();
            // Reversing first leaves c, b, a, so a new KeyWord used as the comparer has to do real
            // sorting to give a, b, c again.
            words.Sort(new KeyWord());
            Assert.Equal("abc", string.Concat(words.Select(w => w.ID)));

            var untyped = new ArrayList { words[2], words[0] };
            // ArrayList sorts through the untyped CompareTo. words[2] is c (9) and words[0] is a
            // (1), so a has to come first.
            untyped.Sort();
            Assert.Same(words[0], untyped[0]);
            // The untyped CompareTo casts its argument to KeyWord, so a string fails with
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => words[0].CompareTo((object)"a"));
        }

        class Page
        {
            [DefaultFieldValue]
            public virtual string Title { get; set; }
        }

        class NewsPage : Page
        {
            public override string Title { get; set; }
        }

        [Fact]
        public void DefaultFieldMarkerIsFoundOnAnOverridingProperty()
        {
            Assert.True(Attribute.IsDefined(typeof(Page).GetProperty("Title"), typeof(DefaultFieldValueAttribute)));
            // NewsPage.Title carries no attribute itself. Only passing true makes IsDefined follow
            // the override up to Page.Title, where the marker sits.
            Assert.True(Attribute.IsDefined(typeof(NewsPage).GetProperty("Title"), typeof(DefaultFieldValueAttribute), true));
        }

        [Fact]
        public void ModelInfoWritesToXmlAndReadsBackEqual()
        {
            var model = new ModelInfo
            {
                label = "新闻",
                type = ModelType.ARTICLE,
                Updated = new DateTime(2026, 12, 14, 8, 30, 0),
                IsShare = true,
                dataSet = new[] { new We7DataTable { name = "News", dataColumn = new[] { new We7DataColumn() } } },
                layout = new Layout { panel = new[] { new Panel { name = "edit", label = "编辑", edit = new EditInfo() } } },
            };
            var serializer = new XmlSerializer(typeof(ModelInfo));
            var written = new StringWriter();
            serializer.Serialize(written, model);

            var read = (ModelInfo)serializer.Deserialize(new StringReader(written.ToString()));
            var rewritten = new StringWriter();
            serializer.Serialize(rewritten, read);

            Assert.Equal("News", read.dataSet[0].name);
            Assert.Equal("编辑", read.layout.panel[0].label);
            Assert.NotNull(read.layout.panel[0].edit);
            // Writing the read-back model a second time and comparing the XML checks every
            // serialized field, not only the three asserted above.
            Assert.Equal(written.ToString(), rewritten.ToString());
        }
    }
}
