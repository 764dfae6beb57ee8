/*
 * Fetches time text from a web endpoint in a coroutine and passes it to a callback. On a network
 * error, a non-200 status or a timeout, the callback gets null instead.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Qarth;

namespace SydaTia.Game
{
    public class NetworkTimer:TMonoSingleton<NetworkTimer>
    {
        /// <summary>
        /// When the NETWORK_TIME_URL environment variable is set, it replaces the default endpoint.
        /// </summary>
        private string m_ReqUrl=Environment.GetEnvironmentVariable("NETWORK_TIME_URL") ?? @"http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";
        public void GetNetTime(Action<string> callback){
            StartCoroutine(RequestTime(callback));
        }

        System.Collections.IEnumerator RequestTime(Action<string> callback)
        {
            
            UnityWebRequest www=UnityWebRequest.Get(m_ReqUrl);
            // Timeout is in seconds.
            www.timeout=3;
            yield return www.Send();
            if (www.isDone && !www.isNetworkError && www.responseCode==200)
            {
                GameMgr.s_GameInNet = true;
                // Only this success path sets GameMgr.s_GameInNet; a failure leaves it unchanged,
                // and the first two characters of the body are dropped.
                string text = www.downloadHandler.text.Substring(2);
                Log.i(text);

                callback(text);
            }
            else
            {
                callback(null);
            }
            www.Dispose();
        }
    }
}
