using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MvcApplication1.Tests
{
    // A visitor with a cookie jar, driving the running site (./site.sh start) as a browser would
    public class Browser
    {
        /// <summary>
        /// SITE_URL overrides the address of the running site.
        /// </summary>
        static readonly Uri Site = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");
        /// <summary>
        /// Each Browser has its own cookie jar, so each holds its own session.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = Site };

        // the path that the last request landed on, after redirects
        public string Url;

        public string Get(string path)
        {
            return Read(client.GetAsync(path).Result);
        }

        // fields: name, value, name, value, ...
        public string Post(string path, params string[] fields)
        {
            // Pairs fields two by two; an odd last name is dropped, and a repeated name throws.
            var form = Enumerable.Range(0, fields.Length / 2).ToDictionary(i => fields[2 * i], i => fields[2 * i + 1]);
            return Post(path, new FormUrlEncodedContent(form));
        }

        public string Post(string path, HttpContent content)
        {
            return Read(client.PostAsync(path, content).Result);
        }

        string Read(HttpResponseMessage response)
        {
            // HttpClient follows redirects, so this is the final request's path.
            Url = response.RequestMessage.RequestUri.AbsolutePath;
            return response.Content.ReadAsStringAsync().Result;
        }

        // Signs up a new user whose user name starts with name, with password "pw"; returns the user name
        public string SignUp(string name)
        {
            // Eight hex characters from a new Guid keep user names and emails unique across runs,
            // e.g. "Ann" + "3f2a9c1b".
            string username = name + Guid.NewGuid().ToString("N").Substring(0, 8);
            Post("/Login/HomePage", "Name", name, "Email", username + "@bank.test", "Password", "pw", "confirm", "pw",
                "Address", "Street 1", "Username", username);
            return username;
        }

        public string LogIn(string username, string password)
        {
            return Post("/Login/userExit", "Username", username, "Password", password);
        }

        // the logged-in user's id, from the hidden field of the update form
        public int Id()
        {
            // Throws FormatException when the page has no hidden Id field, for example when logged
            // out.
            return int.Parse(Regex.Match(Get("/User/updateForm1"), "name=\"Id\" type=\"hidden\" value=\"(\\d+)\"").Groups[1].Value);
        }

        // Runs one statement on the site's database and returns what it prints
        public static string Sql(string statement)
        {
            // -tA prints bare values without headers or padding, so a count reads as just "0".
            var start = new ProcessStartInfo("psql", new[] { "-h", "localhost", "-U", "bank", "bank", "-tAc", statement })
            { RedirectStandardOutput = true };
            start.Environment["PGPASSWORD"] = "bank";
            using (var p = Process.Start(start))
            {
                // Reading all output before WaitForExit keeps a full pipe from blocking psql.
                string output = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return output;
            }
        }
    }
}
