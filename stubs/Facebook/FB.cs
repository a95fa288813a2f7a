// Stand-in for the Facebook sign-in and sharing service: logs in as the user named by FACEBOOK_USER, refuses while it is unset, accepts photo posts.
using System;

namespace Facebook
{
    public static class FB
    {
        // error is null when the call succeeded.
        public delegate void Callback(string error);

        public static bool IsLoggedIn { get; private set; }
        public static string UserName { get; private set; }

        public static void Login(Callback callback)
        {
            UserName = Environment.GetEnvironmentVariable("FACEBOOK_USER");
            IsLoggedIn = !string.IsNullOrEmpty(UserName);
            callback(IsLoggedIn ? null : "login refused");
        }

        public static void PostPhoto(byte[] png, Callback callback)
        {
            if (!IsLoggedIn)
            {
                callback("not logged in");
                return;
            }
            Console.WriteLine("Facebook: " + UserName + " posted a photo of " + png.Length + " bytes");
            callback(null);
        }
    }
}
