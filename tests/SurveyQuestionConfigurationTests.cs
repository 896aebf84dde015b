/*
 * Checks the XML form of SurveyQuestionConfiguration with XmlSerializer: the root element name,
 * the path down to option Ids, and a round trip back to equal values.
 */
using VallaLio.Business.Survey.Service.SurveyQuestionContext;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Xunit;

namespace VallaLio.Business.Survey.Tests
{
    public class SurveyQuestionConfigurationTests
    {
        [Fact]
        public void StoredXmlKeepsItsElementNamesAndReadsBack()
        {
            var serializer = new XmlSerializer(typeof(SurveyQuestionConfiguration));
            var writer = new StringWriter();
            var trigger = new TriggerOptionsParentQuestion { SurveyOptionIds = new List<int> { 4, 7 } };
            // The collection initializer adds to the ParentQuestions list the type already
            // creates.
            serializer.Serialize(writer, new SurveyQuestionConfiguration
            {
                MaxAnswerRequired = 2,
                ParentQuestions = { new ParentQuestion { TriggerOptionsParentQuestion = trigger } }
            });

            var root = XElement.Parse(writer.ToString());
            // The root must be SurveyQuestion, not the class name, so the stored element names are
            // pinned.
            Assert.Equal("SurveyQuestion", root.Name.LocalName);
            // Each Id is its own SurveyOptionId element, in list order.
            var ids = root.Element("ParentQuestions").Element("ParentQuestion").Element("TriggerOptionsParentQuestion").Elements("SurveyOptionId");
            Assert.Equal(new[] { "4", "7" }, ids.Select(e => e.Value));
            var read = (SurveyQuestionConfiguration)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(2, read.MaxAnswerRequired);
            Assert.Equal(new[] { 4, 7 }, read.ParentQuestions[0].TriggerOptionsParentQuestion.SurveyOptionIds);
        }
    }
}
