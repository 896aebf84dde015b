/*
 * Base for the service tests: the constructor opens a real host through Program.Open on the port
 * the subclass passes and connects a channel over the same binding, and Dispose closes both. xUnit
 * builds a new instance per test, and Open creates a new service object, so each test starts with
 * empty lists and Ids from 1.
 */
using VallaLio.Business.Survey.Service.SurveyContext;
using VallaLio.Business.Survey.Service.SurveyQuestionContext;
using VallaLio.Seed.NLayer.ExceptionHandling;
using System;
using System.Linq;
using System.ServiceModel;
using Xunit;
using SurveyOptionDto = VallaLio.Business.Survey.Service.SurveyOptionContext.SurveyOptionDto;

namespace VallaLio.Business.Survey.Tests
{
    /// <summary>
    /// Opens the service as the program does, on its own port, and calls it through a ChannelFactory.
    /// </summary>
    public abstract class ServiceTest : IDisposable
    {
        private readonly ServiceHost _host;

        private readonly ChannelFactory<ISurveyApplicationService> _factory;

        /// <summary>
        /// Calls are serialized both ways, so returned objects are copies and local edits reach the
        /// service only when sent back.
        /// </summary>
        protected readonly ISurveyApplicationService Service;

        protected ServiceTest(int port)
        {
            var address = "http://localhost:" + port + "/SurveyService";
            _host = Program.Open(address);
            _factory = new ChannelFactory<ISurveyApplicationService>(new BasicHttpBinding(), address);
            Service = _factory.CreateChannel();
        }

        /// <summary>Options 0 and 1 (scores 1, 2) of a required one-answer question, 2 (score 10) of an optional one.</summary>
        protected static SurveyDto NewSurvey(string code)
        {
            return new SurveyDto
            {
                Name = "Survey " + code,
                Code = code,
                SurveyQuestions = new[]
                {
                    new SurveyQuestionDto { Required = true, MinAnswerRequired = 1, MaxAnswerRequired = 1, SurveyOptions = Options(1, 2) },
                    new SurveyQuestionDto { SurveyOptions = Options(10) }
                }
            };
        }

        private static SurveyOptionDto[] Options(params int[] scores)
        {
            return scores.Select(score => new SurveyOptionDto { Score = score }).ToArray();
        }

        protected static string Fault(Action call)
        {
            // Any other exception type fails the test.
            return Assert.Throws<FaultException<BusinessRulesFaultDetail>>(call).Detail.Message;
        }

        public void Dispose()
        {
            // The client closes before the host it talks to.
            _factory.Close();
            _host.Close();
        }
    }
}
