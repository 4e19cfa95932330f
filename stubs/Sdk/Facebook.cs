// Stand-in for the Facebook SDK (Facebook.Unity). Sign-in: the user is the one in the environment
// variable FB_TEST_EMAIL (which may be empty); without it the login is cancelled.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod
    {
        GET, POST, DELETE
    }

    public interface ILoginResult
    {
    }

    public interface IGraphResult
    {
        IDictionary<string, object> ResultDictionary { get; }
    }

    public static class FB
    {
        private static string _email;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => _email != null;

        public static void Init()
        {
            IsInitialized = true;
            SdkLog.Print("Facebook", "Init");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            SdkLog.Print("Facebook", "LogAppEvent", logEvent, valueToSum, parameters);
        }

        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
        {
            SdkLog.Print("Facebook", "LogPurchase", logPurchase, currency, parameters);
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            _email = Environment.GetEnvironmentVariable("FB_TEST_EMAIL");
            SdkLog.Print("Facebook", "LogInWithReadPermissions", string.Join(",", permissions), IsLoggedIn ? _email : "cancelled");
            callback(new Result(new Dictionary<string, object>()));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            SdkLog.Print("Facebook", "API", query, method);
            // Whatever the query, this stub replies with only an email, which is the address read
            // by the last login or null. The real FB.API sends the query to the Graph API.
            callback(new Result(new Dictionary<string, object> { { "email", _email } }));
        }

        private class Result : ILoginResult, IGraphResult
        {
            public Result(IDictionary<string, object> resultDictionary)
            {
                ResultDictionary = resultDictionary;
            }

            public IDictionary<string, object> ResultDictionary { get; }

            public override string ToString()
            {
                return SdkLog.Format(ResultDictionary);
            }
        }
    }
}
