using VallaLio.Business.Survey.Service.SurveyContext;
using System;
using System.ServiceModel;

namespace VallaLio.Business.Survey
{
    /// <summary>
    /// Console host of the survey service: listens at the address given as first argument until
    /// Enter is pressed.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : "http://localhost:8733/SurveyService";
            var host = Open(address);
            Console.WriteLine("The survey service listens at " + address + "; press Enter to stop.");
            Console.ReadLine();
            host.Close();
        }

        /// <summary>
        /// Opens a ServiceHost on one SurveyApplicationService with a BasicHttpBinding endpoint at
        /// the address.
        /// </summary>
        public static ServiceHost Open(string address)
        {
            var host = new ServiceHost(new SurveyApplicationService());
            host.AddServiceEndpoint(typeof(ISurveyApplicationService), new BasicHttpBinding(), address);
            host.Open();
            return host;
        }
    }
}
