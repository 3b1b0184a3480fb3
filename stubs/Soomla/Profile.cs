// Stand-in for the Soomla Profile plug-in: logins sign the machine's user in with the provider, and posted
// stories are printed. No social network is reached.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Soomla.Profile
{
    public enum Provider
    {
        FACEBOOK,
        GOOGLE,
        TWITTER
    }

    public enum SocialActionType
    {
        UPDATE_STORY
    }

    public class UserProfile
    {
        public string firstName;
        public string lastName;
        public string email;

        public JSONObject toJSONObject() => new JSONObject(new JsonObject
        {
            ["firstName"] = firstName,
            ["lastName"] = lastName,
            ["email"] = email
        });
    }

    public static class ProfileEvents
    {
        public delegate void LoginFinished(UserProfile userProfile, string payload);
        public delegate void SocialActionFinished(Provider provider, SocialActionType actionType, string payload);

        public static event LoginFinished OnLoginFinished;
        public static event SocialActionFinished OnSocialActionFinished;

        internal static void loginFinished(UserProfile profile, string payload) => OnLoginFinished?.Invoke(profile, payload);

        internal static void socialActionFinished(Provider provider, SocialActionType type, string payload) =>
            OnSocialActionFinished?.Invoke(provider, type, payload);
    }

    public static class SoomlaProfile
    {
        private static readonly Dictionary<Provider, UserProfile> loggedIn = new Dictionary<Provider, UserProfile>();

        public static void Initialize() => Debug.Log("[Soomla] profile initialized");

        /// <summary>The profile is the machine's user, with the provider's name as last name.</summary>
        public static void Login(Provider provider, string payload)
        {
            string user = Environment.UserName;
            var profile = new UserProfile { firstName = user, lastName = provider.ToString().ToLower(), email = user + "@" + Environment.MachineName };
            loggedIn[provider] = profile;
            Debug.Log("[Soomla] " + user + " logged in with " + provider);
            ProfileEvents.loginFinished(profile, payload);
        }

        public static bool IsLoggedIn(Provider provider) => loggedIn.ContainsKey(provider);

        public static void UpdateStory(Provider provider, string message, string name, string caption, string description,
            string link, string pictureUrl, string payload)
        {
            // Success is always reported, whether or not Login was called for that provider; the
            // real plug-in posts to the network and can report failure.
            Debug.Log("[Soomla] story on " + provider + ": " + message + " | " + name + " | " + caption + " | " + description + " | " + link + " | " + pictureUrl);
            ProfileEvents.socialActionFinished(provider, SocialActionType.UPDATE_STORY, payload);
        }
    }
}
