/*
 * Sends blocking HTTP requests with HttpWebRequest. PostHttp posts UTF-8 JSON with optional
 * headers and a timeout; failures while sending or reading are logged and return null. HttpGet
 * appends a query string and lets exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;

namespace PDF
{
    internal class NetUtil
    {
        /// <summary>
        /// http post sync method
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postData"></param>
        /// <param name="timeout"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        internal static string PostHttp(string url, string postData, int timeout, IDictionary<string, string> headers)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(postData);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json;charset=UTF-8";
            // ContentLength must match the bytes written, so it comes from the UTF-8 encoding
            // rather than the string length.
            request.ContentLength = bytes.Length;
            // Timeout in milliseconds, applied to GetRequestStream and GetResponse.
            request.Timeout = timeout;
            if (headers != null && headers.Count > 0)
            {
                string key = "";
                foreach (string keys in headers.Keys)
                {
                    // Header values are copied by key before the try block, so an exception from
                    // Headers.Add reaches the caller rather than being logged.
                    headers.TryGetValue(keys, out key);
                    request.Headers.Add(keys, key);
                }
            }
            Stream requestStream = null;
            HttpWebResponse response = null;
            StreamReader reader = null;
            try
            {
                requestStream = request.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                // GetResponse throws WebException for error statuses and timeouts, so those also
                // end in the catch and a null return.
                response = (HttpWebResponse)request.GetResponse();
                reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                return reader.ReadToEnd();
            }
            catch (Exception e)
            {
                LogUtil.LogError(e.Message);
            }
            finally
            {
                // Closed in reverse order of opening; any of them may be null when an earlier step
                // threw.
                if (reader != null)
                {
                    reader.Close();
                }
                if (response != null)
                {
                    response.Close();
                }
                if (requestStream != null)
                {
                    requestStream.Close();
                }
            }
            return null;
        }
        internal static string HttpGet(string Url, string postDataStr)
        {
            // The ? is added only when postDataStr is not the empty string; for example, base with
            // a=1 gives base?a=1, and empty text gives base alone.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url + (postDataStr == "" ? "" : "?") + postDataStr);
            request.Method = "GET";
            request.ContentType = "application/json;charset=UTF-8";
            // No timeout is set here, so HttpWebRequest's default applies.
            Stream responseStream = ((HttpWebResponse)request.GetResponse()).GetResponseStream();
            StreamReader streamReader = new StreamReader(responseStream, System.Text.Encoding.UTF8);
            string retString = streamReader.ReadToEnd();
            streamReader.Close();
            responseStream.Close();
            return retString;
        }
    }
}
