using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using VallaLio.Business.Survey.Service.SurveyQuestionContext;
using Xunit;

namespace VallaLio.Business.Survey.Tests
{
    public class SurveyQuestionConfigurationTests
    {
        [Fact]
        public void StoredXmlKeepsItsElementNamesAndReadsBack()
        {
            var configuration = new SurveyQuestionConfiguration
            {
                Required = true,
                OptionsOrientation = "Vertical",
                MinAnswerRequired = 1,
                MaxAnswerRequired = 2,
                ParentQuestions = new List<ParentQuestion>
                {
                    new ParentQuestion
                    {
                        TriggerOptionsParentQuestion = new TriggerOptionsParentQuestion
                        {
                            SurveyOptionIds = new List<int> { 4, 7 }
                        }
                    }
                }
            };
            var serializer = new XmlSerializer(typeof(SurveyQuestionConfiguration));
            var writer = new StringWriter();
            serializer.Serialize(writer, configuration);

            var root = XElement.Parse(writer.ToString());
            Assert.Equal("SurveyQuestion", root.Name.LocalName);
            var trigger = root.Element("ParentQuestions").Element("ParentQuestion").Element("TriggerOptionsParentQuestion");
            Assert.Equal(new[] { "4", "7" }, new List<XElement>(trigger.Elements("SurveyOptionId")).ConvertAll(e => e.Value));

            var read = (SurveyQuestionConfiguration)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.True(read.Required);
            Assert.Equal("Vertical", read.OptionsOrientation);
            Assert.Equal(1, read.MinAnswerRequired);
            Assert.Equal(2, read.MaxAnswerRequired);
            Assert.Equal(string.Empty, read.ExcludeScore);
            Assert.Equal(new List<int> { 4, 7 }, read.ParentQuestions[0].TriggerOptionsParentQuestion.SurveyOptionIds);
        }
    }
}
