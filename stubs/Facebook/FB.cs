// Stand-in for the Facebook SDK's FB class: signs in the account held in a data file and answers
// the Graph queries the game makes from that file. Callbacks arrive on the next frame.
using System;
using System.IO;
using Facebook;
using LitJson;
using UnityEngine;

public static class FB
{
    // The signed-in account (its file's root object), null while logged out.
    private static JsonData mAccount;
    private static bool mSessionRestored;
    private static int mPostCount;

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn
    {
        get { return Account != null; }
    }

    public static string UserId
    {
        get { return Account == null ? "" : (string)Account["me"]["id"]; }
    }

    public static string AccessToken
    {
        get { return Account == null ? "" : (string)Account["access_token"]; }
    }

    // The session survives app restarts, as the SDK's token cache does: it is restored from the
    // persistent folder on first use.
    private static JsonData Account
    {
        get
        {
            if (!mSessionRestored)
            {
                mSessionRestored = true;
                if (File.Exists(SessionPath))
                {
                    JsonData account = LoadAccount();
                    if ((string)account["me"]["id"] == File.ReadAllText(SessionPath).Trim())
                    {
                        mAccount = account;
                    }
                }
            }
            return mAccount;
        }
    }

    private static string SessionPath
    {
        get { return Path.Combine(Application.persistentDataPath, "facebook_session.txt"); }
    }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        // onHideUnity and authResponse are ignored here. In the SDK, onHideUnity is called when a
        // Facebook dialog hides the game and when it shows it again.
        FacebookCallbacks.Post(() =>
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        });
    }

    // The scope is not checked: the account file says which permissions were granted or declined.
    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        FacebookCallbacks.Post(() =>
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Deliver(callback, new FBResult("", "Login failed: no network connection"));
                return;
            }

            JsonData account = LoadAccount();
            mSessionRestored = true;
            mAccount = account;
            Directory.CreateDirectory(Path.GetDirectoryName(SessionPath));
            File.WriteAllText(SessionPath, UserId);

            JsonData granted = NewArray();
            JsonData declined = NewArray();
            JsonData permissions = account["me"]["permissions"]["data"];
            for (int i = 0; i < permissions.Count; i++)
            {
                JsonData permission = permissions[i]["permission"];
                if ((string)permissions[i]["status"] == "granted")
                {
                    granted.Add(permission);
                }
                else
                {
                    declined.Add(permission);
                }
            }

            JsonData text = NewObject();
            text["is_logged_in"] = true;
            text["user_id"] = UserId;
            text["access_token"] = AccessToken;
            text["granted_permissions"] = granted;
            text["declined_permissions"] = declined;
            Deliver(callback, new FBResult(text.ToJson()));
        });
    }

    public static void Logout()
    {
        mSessionRestored = true;
        mAccount = null;
        if (File.Exists(SessionPath))
        {
            File.Delete(SessionPath);
        }
    }

    // Answers "/me?fields=a,b,..." with the id and each asked field the account's profile holds
    // (a field's modifiers, as in "friends.limit(25)", are ignored); any other query is an error.
    public static void API(string query, HttpMethod method, FacebookDelegate callback = null)
    {
        FacebookCallbacks.Post(() =>
        {
            string error = GraphError(query);
            if (error != null)
            {
                Deliver(callback, new FBResult("", error));
                return;
            }

            JsonData me = Account["me"];
            JsonData answer = NewObject();
            answer["id"] = me["id"];
            foreach (string field in QueryParameter(query, "fields").Split(','))
            {
                string name = field.Split('.', '(', '{')[0].Trim();
                if (me.ContainsKey(name))
                {
                    answer[name] = me[name];
                }
            }
            Deliver(callback, new FBResult(answer.ToJson()));
        });
    }

    public static void Feed(
        string link = "",
        string linkName = "",
        string linkCaption = "",
        string linkDescription = "",
        string picture = "",
        FacebookDelegate callback = null)
    {
        // No feed dialog opens here, unlike the SDK, whose Feed shows one to the user. The
        // callback just gets a post id built from the user id and a running count, such as
        // "<id>_1", then "<id>_2".
        Debug.Log("Facebook feed " + link + " name=" + linkName + " caption=" + linkCaption
            + " description=" + linkDescription + " picture=" + picture);
        FacebookCallbacks.Post(() =>
        {
            if (!IsLoggedIn || Application.internetReachability == NetworkReachability.NotReachable)
            {
                Deliver(callback, new FBResult("", IsLoggedIn ? "No network connection" : "Not logged in"));
                return;
            }

            mPostCount++;
            JsonData text = NewObject();
            text["post_id"] = UserId + "_" + mPostCount;
            Deliver(callback, new FBResult(text.ToJson()));
        });
    }

    private static string GraphError(string query)
    {
        if (!IsLoggedIn)
        {
            return "Not logged in: an active access token is required";
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return "No network connection";
        }
        string path = query.Split('?')[0].Trim('/');
        if (path != "me" || QueryParameter(query, "fields") == null)
        {
            return "Unknown query: " + query;
        }
        return null;
    }

    private static string QueryParameter(string query, string name)
    {
        int start = query.IndexOf('?');
        if (start < 0)
        {
            return null;
        }
        foreach (string pair in query.Substring(start + 1).Split('&'))
        {
            if (pair.StartsWith(name + "="))
            {
                return Uri.UnescapeDataString(pair.Substring(name.Length + 1));
            }
        }
        return null;
    }

    // The account file: stubs/Facebook/account.json, or the file FB_ACCOUNT names (a relative
    // path is taken from the project root).
    private static JsonData LoadAccount()
    {
        string file = Environment.GetEnvironmentVariable("FB_ACCOUNT");
        if (string.IsNullOrEmpty(file))
        {
            file = Path.Combine("stubs", "Facebook", "account.json");
        }
        return JsonMapper.ToObject(File.ReadAllText(Path.Combine(Host.ProjectRoot, file)));
    }

    private static JsonData NewObject()
    {
        JsonData data = new JsonData();
        data.SetJsonType(JsonType.Object);
        return data;
    }

    private static JsonData NewArray()
    {
        JsonData data = new JsonData();
        data.SetJsonType(JsonType.Array);
        return data;
    }

    private static void Deliver(FacebookDelegate callback, FBResult result)
    {
        if (callback != null)
        {
            callback(result);
        }
    }
}
