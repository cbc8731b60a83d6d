// Stand-in for the PreViser integration library's exam: LaunchPreviser posts the exam as JSON to the PreViserUrl setting and shows the assessment that comes back.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;

namespace Previser.Integration
{
    public class PelneroExam
    {
        public PelneroExam(string firstName, string lastName, string patientId, string providerName, Gender gender,
            DateTime birthDate, DateTime examDate, Sextant ur, Sextant ua, Sextant ul, Sextant ll, Sextant la, Sextant lr)
        {
            FirstName = firstName;
            LastName = lastName;
            PatientId = patientId;
            ProviderName = providerName;
            Gender = gender;
            BirthDate = birthDate;
            ExamDate = examDate;
            Sextants = new Dictionary<string, Sextant> { { "UR", ur }, { "UA", ua }, { "UL", ul }, { "LL", ll }, { "LA", la }, { "LR", lr } };
        }

        public string FirstName { get; }
        public string LastName { get; }
        public string PatientId { get; }
        public string ProviderName { get; }
        public Gender Gender { get; }
        public DateTime BirthDate { get; }
        public DateTime ExamDate { get; }
        public Dictionary<string, Sextant> Sextants { get; }

        /// <summary>
        /// Throws when the service cannot be reached or refuses the exam.
        /// </summary>
        public void LaunchPreviser()
        {
            string url = ConfigurationManager.AppSettings["PreViserUrl"];
            string json = JsonConvert.SerializeObject(this, new StringEnumConverter());
            using (var client = new HttpClient())
            using (var response = client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")).Result)
            {
                string body = response.Content.ReadAsStringAsync().Result;
                response.EnsureSuccessStatusCode();
                Console.WriteLine(body);
            }
        }
    }
}
