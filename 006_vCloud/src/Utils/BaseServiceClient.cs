/*
 * Wraps HTTP GET, POST and DELETE calls against full URIs, attaching the session id as an "sid"
 * cookie and turning JSON response bodies into typed results. GET, POST and the byte download use
 * the cookie container held on Session, so cookies set by the server carry over between calls,
 * while DELETE builds a private container holding only the sid cookie. Each call creates its own
 * HttpClient with a 60-second timeout, except the byte download, which keeps the default. Every
 * method catches all exceptions and returns default(T) or null, so callers cannot tell a network
 * failure from an unexpected status.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;


namespace vCloud.Utils
{
    public class BaseServiceClient : IDisposable
    {
        
        /// <summary>
        /// Adds the sid cookie only when a session id exists. Responses with status 401 or 412 go
        /// on to body deserialization just like 200, and for 401 the progress overlay is dismissed
        /// first. Any other status yields default(T).
        /// </summary>
        public async Task<T> GET<T>(string uriParams)
        {
            try
            {
                Uri uri = new Uri(uriParams);
                if (Session.SessionID !=null)
                    Session.MyCookies.Add(uri, new Cookie("sid", Session.SessionID));

                var result = await new HttpClient(new HttpClientHandler() { CookieContainer = Session.MyCookies }) { BaseAddress = new System.Uri(uriParams), Timeout = TimeSpan.FromSeconds(60) }.GetAsync(uri);
                if ( result.StatusCode == HttpStatusCode.Unauthorized) // Session expired
                {
                    DependencyService.Get<Dependencies.IProgressHUD>().Dismiss();
                }
                else if (result.StatusCode == HttpStatusCode.PreconditionFailed)
                {
                }
                else if (result.StatusCode != HttpStatusCode.OK) 
                    return default(T);

                var json = await result.Content.ReadAsStringAsync();
                // A body that is not valid JSON for T throws, and the catch below turns that into
                // default(T).
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                return default(T);
            }
        }
        /// <summary>
        /// Returns the raw response body for any status code, so an error page comes back as bytes
        /// rather than null; null means the request itself threw.
        /// </summary>
        public async Task<byte[]> GET_BYTE(Uri uri)
        {
            try
            {
                Session.MyCookies.Add(uri, new Cookie("sid", Session.SessionID));
                var result = await new HttpClient(new HttpClientHandler() { CookieContainer = Session.MyCookies }).GetAsync(uri);

                return await result.Content.ReadAsByteArrayAsync();
            }
            catch (Exception e)
            {
                return null;
            }
        }
        /// <summary>
        /// Sends the dictionary as a form-urlencoded body. Bodies of 401, 412 and 200 responses are
        /// all deserialized into T, so T has to be able to hold the server's error payloads as
        /// well.
        /// </summary>
        public async Task<T> POST<T>(string uriParams, Dictionary<string, string> content)
        {
            try
            {
                var formContent = new FormUrlEncodedContent(content);
                Uri uri = new Uri(uriParams);
                Session.MyCookies.Add(uri, new Cookie("sid", Session.SessionID));
                var resultPOST = await new HttpClient(new HttpClientHandler() { CookieContainer = Session.MyCookies }) { BaseAddress = new System.Uri(uriParams), Timeout = TimeSpan.FromSeconds(60) }.PostAsync(uri, formContent);
                if ( resultPOST.StatusCode == HttpStatusCode.Unauthorized || resultPOST.StatusCode == HttpStatusCode.PreconditionFailed || resultPOST.StatusCode == HttpStatusCode.OK)
                {
                    var json = await resultPOST.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<T>(json);
                }
                else
                    return default(T);
            }
            catch (Exception e)
            {
                return default(T);
            }
        }

        public async Task<T> DELETE<T>(string uriParams)
        {
            try
            {
                Uri uri = new Uri(uriParams);
                // A fresh container means cookies gathered in Session.MyCookies are not sent with
                // the delete, and cookies it returns are not kept.
                CookieContainer CookieContainer = new CookieContainer();
                CookieContainer.Add(uri, new Cookie("sid", Session.SessionID));

                var result = await new HttpClient(new HttpClientHandler() { CookieContainer = CookieContainer }) { BaseAddress = new System.Uri(uriParams), Timeout = TimeSpan.FromSeconds(60) }.DeleteAsync(uri);
                if (result.StatusCode == HttpStatusCode.Unauthorized || result.StatusCode == HttpStatusCode.PreconditionFailed || result.StatusCode == HttpStatusCode.OK)
                {
                    var json = await result.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<T>(json);
                }
                else
                    return default(T);
            }
            catch (Exception e)
            {
                return default(T);
            }
        }

        public void Dispose()
        {
        }
    }
}
