/*
 * Static helpers for raw string HTTP requests. Some reuse the shared Session cookie container,
 * while others send the session id by hand as a header or cookie. Only the form POST swallows
 * errors and returns null; the other methods let exceptions reach the caller.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http.Headers;
using vCloud.Utils;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace vCloud.Utils
{
    public class HttpUtils : ContentPage
    {
        public static async Task<string> RequestPostAsync(string uri, Dictionary<string, string> content)
        {
            try
            {
                var formContent = new FormUrlEncodedContent(content);

                // The body is returned for any status code; null comes back only when building the
                // content or sending throws.
                return (await new HttpClient(new HttpClientHandler() { CookieContainer = Session.MyCookies }).PostAsync(uri, formContent)).Content.ReadAsStringAsync().Result;

            }
            catch (Exception e)
            {
            }
            return null;
        }

        /// <summary>
        /// Runs two requests in order. First it POSTs to /ExamSystem under baseUrl with the sid
        /// cookie; if that fails, EnsureSuccessStatusCode throws and the GET never runs. Then it
        /// GETs baseUrl followed directly by uri, with sid sent as a header.
        /// </summary>
        public static async Task<string> RequestPostAsyncWithHeader(string baseUrl, string uri, string sid)
        {
            Uri baseUri = new Uri(baseUrl);

            // With UseCookies off, the handler sends the hand-written Cookie header as given
            // instead of taking cookies from a container.
            using (var handler = new HttpClientHandler { UseCookies = false })
            using (var examSystemClient = new HttpClient(handler) { BaseAddress = baseUri, Timeout = TimeSpan.FromSeconds(10) })
            {
                var request = new HttpRequestMessage(HttpMethod.Post, "/ExamSystem"); // define url

                request.Headers.Add("Cookie", "sid=" + sid); // add to header

                HttpResponseMessage response = await examSystemClient.SendAsync(request);

                response.EnsureSuccessStatusCode();
            }

            var client = new HttpClient // initialize
            {
                Timeout = TimeSpan.FromSeconds(10),
                BaseAddress = new Uri(baseUrl)
            };
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("sid", sid); // add authorization
            var uriUser = string.Format(baseUrl + uri);
            var JsonString = await (await client.GetAsync(uriUser)).Content.ReadAsStringAsync();
            // DeserializeObject returns an object, so the cast yields a string only when the JSON
            // body is a bare string; a body like {"a":1} gives null.
            return JsonConvert.DeserializeObject(JsonString) as string;

        }

        public static async Task<string> RequestGetAsync(string uri)
        {
            var response = await
                new HttpClient(new HttpClientHandler() { CookieContainer = Session.MyCookies }) { Timeout = TimeSpan.FromSeconds(10) }
                .GetAsync(uri);

            var result = await response.Content.ReadAsStringAsync();

            Uri requestUri = new Uri(uri);
            foreach (Cookie c in Session.MyCookies.GetCookies(requestUri).Cast<Cookie>())
            {
            }

            return result;
        }

        /// <summary>
        /// Sends a POST, not a GET, with no body and the sid header, and returns the body whatever
        /// the status.
        /// </summary>
        public static async Task<string> RequestGetAsyncWithHeaderParam1(string uri, string sid)
        {
            var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            var request = new HttpRequestMessage(HttpMethod.Post, uri);
            request.Headers.Add("sid", sid); // add authorization
            HttpResponseMessage response = await client.SendAsync(request);

            return await response.Content.ReadAsStringAsync();
        }
    }




}
