using UnityEngine;
using System.Security.Cryptography;
using BestHTTP;

public class AspNet : MonoSingleton<AspNet>
{
    public const int RANKMAX = 50;

    public string rankType;

    bool m_UserIsValid = false;

    /// <summary>
    /// Every request method returns early while this is false. Setting it true from outside skips
    /// the server check.
    /// </summary>
    public bool UserIsValid
    {
        get { return m_UserIsValid; }
        set { m_UserIsValid = value; }
    }

    public void LSK_GenerateUser()
    {
        // Only Chinese, Japanese and Korean get their own code. Every other language registers as
        // "en".
        switch (GameConfig.nLanguage)
        {
            case Language.CHINESE:
                    MonoSingleton<AspNetConnect>.instance.GenerateUser("cn", LSK_GenerateUserCB);
                    break;
            case Language.JAPANESE:
                    MonoSingleton<AspNetConnect>.instance.GenerateUser("jp", LSK_GenerateUserCB);
                    break;
            case Language.KOREAN:
                    MonoSingleton<AspNetConnect>.instance.GenerateUser("kr", LSK_GenerateUserCB);
                    break;
            default:
                    MonoSingleton<AspNetConnect>.instance.GenerateUser("en", LSK_GenerateUserCB);
                    break;
        }
    }
    void LSK_GenerateUserCB(HTTPRequest request, HTTPResponse response)
    {
        Debug.LogError("LSK_GenerateUserCB request.State = " + request.State);
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                string strResult = response.DataAsText;
                Debug.Log(strResult);
                // This exact text is the server's refusal. Nothing is stored and the user stays
                // invalid.
                if(strResult.Equals("no generate type"))
                {
                    Debug.Log("no generate type");
                }
                else
                {
                    Debug.Log("generate name success");
                    Debug.Log("UserName = " + strResult);
                    string[] userInfo;
                    // The reply is "id|name", for example "1024|Player" gives userID 1024 and
                    // userName "Player". Any other field count, such as a name that contains '|',
                    // is ignored and the user stays invalid.
                    userInfo = strResult.Split('|');
                    if (userInfo.Length == 2)
                    {
                    // A non-numeric id makes Convert.ToInt32 throw before userName or the flag are
                    // set, so nothing is stored.
                    MonoSingleton<AspNetSave>.instance.userID = System.Convert.ToInt32(userInfo[0]);
                    MonoSingleton<AspNetSave>.instance.userName = userInfo[1];
                    // The flag must be true before the two calls below, because both return at
                    // once while the user is not valid.
                    m_UserIsValid = true;
                    LSK_RankOfAllLevel();

                    // When the country is empty or the literal "NULL", location is unknown. The
                    // update is skipped, but the level ranks above are still requested.
                    if (string.IsNullOrEmpty(MonoSingleton<Location>.instance.GetCountry()) || MonoSingleton<Location>.instance.GetCountry() == "NULL")
                    {
                        // 没有联网拿不到数据
                    }
                    else
                    {
                        LSK_UpdateUser(MonoSingleton<AspNetSave>.instance.userID, MonoSingleton<Location>.instance.GetCountry(), MonoSingleton<Location>.instance.GetProvince(), MonoSingleton<Location>.instance.GetCity(), MonoSingleton<AspNetSave>.instance.getScore());
                    }
                }
            }
	        break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" +request.Exception.StackTrace) : "no exception");
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debug.Log("aborted");
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("connection time out");
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debug.Log("time out");
                break;
            default:
                Debug.Log("unkowned error");
                break;
        }
    }


    /// <summary>
    /// The result lands in LSK_CheckUserCB. A finished reply that leaves the user invalid resets local
    /// data and registers a new account.
    /// </summary>
    public void LSK_CheckUser(int id)
    {
        MonoSingleton<AspNetConnect>.instance.CheckUser(id.ToString(), LSK_CheckUserCB);
    }
    void LSK_CheckUserCB(HTTPRequest request, HTTPResponse response)
    {
        Debug.LogError("LSK_CheckUserCB request.State = " + request.State);
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                string strResult = response.DataAsText;
                Debug.Log(strResult);
                Debug.Log("AspNetSave.instance.userName = " + MonoSingleton<AspNetSave>.instance.userName);
                // An empty reply is treated the same as "no user".
                if (string.IsNullOrEmpty(strResult))
                {
                    m_UserIsValid = false;
                }
                else
                {
                    if (strResult.Equals("no user"))
                    {
                        m_UserIsValid = false;
                    }
                    else if (strResult.Equals(MonoSingleton<AspNetSave>.instance.userName))
                    {
                        m_UserIsValid = true;
                        LSK_RankOfAllLevel();
                        if (string.IsNullOrEmpty(MonoSingleton<Location>.instance.GetCountry()) || MonoSingleton<Location>.instance.GetCountry() == "NULL")
                        {
                            // 没有联网拿不到数据
                        }
                        else
                        {
                            LSK_UpdateUser(MonoSingleton<AspNetSave>.instance.userID, MonoSingleton<Location>.instance.GetCountry(), MonoSingleton<Location>.instance.GetProvince(), MonoSingleton<Location>.instance.GetCity(), MonoSingleton<AspNetSave>.instance.getScore());
                        }
                    }
                    else
                    {
                        m_UserIsValid = false;
                    }
                }
	            break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" +request.Exception.StackTrace) : "no exception");
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debug.Log("aborted");
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("connection time out");
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debug.Log("time out");
                break;
            default:
                Debug.Log("unkowned error");
                break;
        }

        // Only a reply that came back and leaves the user invalid resets the account; an error
        // or timeout leaves the saved data alone.
        if(request.State == HTTPRequestStates.Finished && !m_UserIsValid)
        {
            // DeleteAll wipes every PlayerPrefs key, not just the account keys. loadData then
            // reloads from the emptied store before a new account is registered.
            PlayerPrefs.DeleteAll();
            MonoSingleton<AspNetSave>.instance.loadData();
            MonoSingleton<AspNet>.instance.LSK_GenerateUser();
        }
    }

    int m_GenerateIndex;
    public void LSK_GenerateName(int id, int generateIndex)
    {
        // Each reply reports the index of its own request, even when a newer one is pending.
        m_GenerateIndex = generateIndex;
        // When the user is invalid, the popup gets "error" at once and no request is sent.
        if(!m_UserIsValid)
        {
            if (PopUpRankMyInfo.instance && PopUpRankMyInfo.instance.gameObject.activeSelf)
            {
                PopUpRankMyInfo.instance.callback_GenerateName("error", m_GenerateIndex);
            }
            return;
        }
        MonoSingleton<AspNetConnect>.instance.GenerateName(id.ToString(), (request, response) => { m_GenerateIndex = generateIndex; LSK_GenerateNameCB(request, response); });
    }
    void LSK_GenerateNameCB(HTTPRequest request, HTTPResponse response)
    {
        // Replies that arrive while the info popup is missing or hidden are dropped without being
        // stored.
        if (PopUpRankMyInfo.instance && PopUpRankMyInfo.instance.gameObject.activeSelf)
        {
            switch (request.State)
            {
                // The request finished without any problem.
                case HTTPRequestStates.Finished:
                    string strResult = response.DataAsText;
                    Debug.Log(strResult);
                    PopUpRankMyInfo.instance.callback_GenerateName(strResult, m_GenerateIndex);
                    break;

                // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                case HTTPRequestStates.Error:
                    Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "no exception");
                    PopUpRankMyInfo.instance.callback_GenerateName("error", m_GenerateIndex);
                    break;

                // The request aborted, initiated by the user.
                case HTTPRequestStates.Aborted:
                    Debug.Log("aborted");
                    // Here an abort is reported as "timeout", while LSK_ModifyNameCB reports an
                    // abort as "error".
                    PopUpRankMyInfo.instance.callback_GenerateName("timeout", m_GenerateIndex);
                    break;

                // Connecting to the server is timed out.
                case HTTPRequestStates.ConnectionTimedOut:
                    Debug.Log("connection time out");
                    PopUpRankMyInfo.instance.callback_GenerateName("timeout", m_GenerateIndex);
                    break;

                // The request didn't finished in the given time.
                case HTTPRequestStates.TimedOut:
                    Debug.Log("time out");
                    PopUpRankMyInfo.instance.callback_GenerateName("timeout", m_GenerateIndex);
                    break;
                default:
                    Debug.Log("unkowned error");
                    PopUpRankMyInfo.instance.callback_GenerateName("error", m_GenerateIndex);
                    break;
            }
        }
    }
    public void LSK_RankOfGame(int id, string type)
    {
        if (!m_UserIsValid)
        {
            return;
        }
        // rankType is one shared field, so each call overwrites it before its reply arrives.
        MonoSingleton<AspNet>.instance.rankType = type;
        MonoSingleton<AspNetConnect>.instance.RankOfGame(id.ToString(), type, LSK_RankOfGameCB);
    }
    void LSK_RankOfGameCB(HTTPRequest request, HTTPResponse response)
    {
        Debug.LogError("LSK_RankOfGameCB = " + request.State);
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                string strResult = response.DataAsText;
                Debug.LogError("LSK_RankOfGameCB = " + strResult);
                // The raw reply goes to the cover popup before any parsing, so the popup also sees
                // replies that the checks below reject.
                if(PopUpRank_Cover.instance && PopUpRank_Cover.instance.gameObject.activeSelf)
                {
                    PopUpRank_Cover.instance.callback_GameRank(strResult);
                }
                if(strResult.Contains("|") && strResult.Contains("#"))
                {
                    // The reply has '#'-separated sections. The first names the type and the last
                    // is the player's row of six '|' fields, with the rank in the sixth. For
                    // example "global#...#a|b|c|d|e|12" stores global rank 12.
                    string[] sections = strResult.Split('#');
                    // At least three sections and the type "global" are required. Other types only
                    // reach the popup.
                    if(sections.Length >= 3)
                    {
                        string type = sections[0];
                        if(type.Equals("global"))
                        {
                            string[] userInfo = sections[sections.Length - 1].Split('|');
                            if (userInfo.Length == 6)
                            {
                                MonoSingleton<AspNetSave>.instance.setRankOfGame(System.Convert.ToInt32(userInfo[5]));
                            }
                        }
                    }
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" +request.Exception.StackTrace) : "no exception");
                if (PopUpRank_Cover.instance && PopUpRank_Cover.instance.gameObject.activeSelf)
                {
                    PopUpRank_Cover.instance.callback_GameRank("error");
                }
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debug.Log("aborted");
                if (PopUpRank_Cover.instance && PopUpRank_Cover.instance.gameObject.activeSelf)
                {
                    PopUpRank_Cover.instance.callback_GameRank("error");
                }
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("connection time out");
                if (PopUpRank_Cover.instance && PopUpRank_Cover.instance.gameObject.activeSelf)
                {
                    PopUpRank_Cover.instance.callback_GameRank("timeout");
                }
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                if (PopUpRank_Cover.instance && PopUpRank_Cover.instance.gameObject.activeSelf)
                {
                    PopUpRank_Cover.instance.callback_GameRank("timeout");
                }
                Debug.Log("time out");
                break;
            default:
                if (PopUpRank_Cover.instance && PopUpRank_Cover.instance.gameObject.activeSelf)
                {
                    PopUpRank_Cover.instance.callback_GameRank("error");
                }
                Debug.Log("unkowned error");
                break;
        }
    }

    public void LSK_ModifyName(int id, string name)
    {
        if (!m_UserIsValid)
        {

            // When the user is invalid, the popup gets "error" at once and no request is sent.
            if (PopUpRankMyInfo.instance && PopUpRankMyInfo.instance.gameObject.activeSelf)
            {
                PopUpRankMyInfo.instance.callback_ModifyName("error");
            }
            return;
        }
        MonoSingleton<AspNetConnect>.instance.ModifyName(id.ToString(), name, LSK_ModifyNameCB);
    }
    void LSK_ModifyNameCB(HTTPRequest request, HTTPResponse response)
    {
        // As with name generation, replies are only delivered while the info popup is active.
        if (PopUpRankMyInfo.instance && PopUpRankMyInfo.instance.gameObject.activeSelf)
        {
            switch (request.State)
            {
                // The request finished without any problem.
                case HTTPRequestStates.Finished:
                    string strResult = response.DataAsText;
                    Debug.Log(strResult);
                    PopUpRankMyInfo.instance.callback_ModifyName(strResult);
                    break;

                // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                case HTTPRequestStates.Error:
                    Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "no exception");
                    PopUpRankMyInfo.instance.callback_ModifyName("error");
                    break;

                // The request aborted, initiated by the user.
                case HTTPRequestStates.Aborted:
                    Debug.Log("aborted");
                    PopUpRankMyInfo.instance.callback_ModifyName("error");
                    break;

                // Connecting to the server is timed out.
                case HTTPRequestStates.ConnectionTimedOut:
                    Debug.Log("connection time out");
                    PopUpRankMyInfo.instance.callback_ModifyName("timeout");
                    break;

                // The request didn't finished in the given time.
                case HTTPRequestStates.TimedOut:
                    Debug.Log("time out");
                    PopUpRankMyInfo.instance.callback_ModifyName("timeout");
                    break;
                default:
                    Debug.Log("unkowned error");
                    PopUpRankMyInfo.instance.callback_ModifyName("error");
                    break;
            }
        }
    }
    public void LSK_UpdateUser(int id, string country, string province, string city, int score)
    {
        if (!m_UserIsValid)
        {
            return;
        }
        // No callback is passed, so the server's answer is not seen and a failed update is not
        // retried.
        MonoSingleton<AspNetConnect>.instance.UpdateUser(id.ToString(), country, province, city, score.ToString(), null);
    }

    void LSK_UpdateCB(HTTPRequest request, HTTPResponse response)
    {

    }
    public void LSK_RankOfAllLevel()
    {
        if (!m_UserIsValid)
        {
            return;
        }
        Debug.Log("AspNetSave.instance.setRankOfLevel(rank,level)");
        // Only level 0 is requested, and only when its saved score is above zero.
        for (int level = 0; level < GameConfig.LEVEL_ThisVersion; level++)
        {
            if(MonoSingleton<AspNetSave>.instance.getScoreOfLevel(level) <= 0)
            {
                continue;
            }
            LSK_RankOfLevel(MonoSingleton<AspNetSave>.instance.userID, level);
        }
    }
    public void LSK_RankOfLevel(int id, int level)
    {
        if (!m_UserIsValid)
        {
            return;
        }
        // The level is sent as its decimal string, for example 2 becomes "2".
        MonoSingleton<AspNetConnect>.instance.RankOfLevel(id.ToString(), level.ToString(), LSK_RankOfLevelCB);
    }
    void LSK_RankOfLevelCB(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                string strResult = response.DataAsText;
                Debug.LogError(strResult);
                // A reply of "0" means the server could not rank the level. Otherwise it is
                // "level|rank".
                if (strResult.Equals("0"))
                {
                    Debug.Log("get level rank error");
                }
                else
                {
                    Debug.Log("get rank success");
                    string[] fields;
                    fields = strResult.Split('|');
                    if (fields.Length == 2)
                    {
                        int level = System.Convert.ToInt32(fields[0]);
                        // Levels 3 and above are dropped. For example "2|15" stores rank 15 for
                        // level 2, while "5|15" stores nothing.
                        if(level<GameConfig.LEVELMAX)
                        {
                            level = level % GameConfig.LEVELMAX;
                            int rank = System.Convert.ToInt32(fields[1]);
                            Debug.Log("AspNetSave.instance.setRankOfLevel(rank,level)");
                            MonoSingleton<AspNetSave>.instance.setRankOfLevel(rank, level);
                        }
                    }
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" +request.Exception.StackTrace) : "no exception");
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debug.Log("aborted");
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("connection time out");
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debug.Log("time out");
                break;
            default:
                Debug.Log("unkowned error");
                break;
        }
    }
    
    public void LSK_UpdateScoreOfLevel(int id, int level, int score)
    {
        if (!m_UserIsValid)
        {
            return;
        }
        Debug.LogError("LSK_UpdateScoreOfLevel_LevelUp = " + score);
        MonoSingleton<AspNetConnect>.instance.UpdateScoreOfLevel(id.ToString(), level.ToString(), score.ToString(), LSK_UpdateScoreOfLevelCB);
    }
	
    void LSK_UpdateScoreOfLevelCB(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                string strResult = response.DataAsText;
                // Only the exact text "update success" counts as success. Neither outcome is shown
                // to the player.
                if (strResult.Equals("update success"))
                {
                    Debug.Log("set level socre success");
                }
                else
                {
                    Debug.Log("set level score error");
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" +request.Exception.StackTrace) : "no exception");
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debug.Log("aborted");
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("connection time out");
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debug.Log("time out");
                break;
            default:
                Debug.Log("unkowned error");
                break;
        }
    }

    // 不通知主页面更新
    public void LSK_RankOfLevel_LevelUp(int id, int level)
    {
        if (!m_UserIsValid)
        {
            return;
        }
        MonoSingleton<AspNetConnect>.instance.RankOfLevel(id.ToString(), level.ToString(), LSK_RankOfLevel_LevelUpCB);
    }
    void LSK_RankOfLevel_LevelUpCB(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                string strResult = response.DataAsText;
                Debug.LogError(strResult);
                if (strResult.Equals("0"))
                {
                    Debug.Log("get level rank error");
                }
                else
                {
                    Debug.Log("get rank success");
                    string[] fields;
                    fields = strResult.Split('|');
                    if (fields.Length == 2)
                    {
                        // Same parsing as LSK_RankOfLevelCB. Levels 3 and above are dropped.
                        int level = System.Convert.ToInt32(fields[0]);
                        if (level < GameConfig.LEVELMAX)
                        {
                            level = level % GameConfig.LEVELMAX;
                            int rank = System.Convert.ToInt32(fields[1]);
                            Debug.Log("AspNetSave.instance.setRankOfLevel(rank,level)");
                            MonoSingleton<AspNetSave>.instance.setRankOfLevel(rank, level);
                        }
                    }
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "no exception");
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debug.Log("aborted");
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("connection time out");
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debug.Log("time out");
                break;
            default:
                Debug.Log("unkowned error");
                break;
        }
    }
    // 不通知主页面更新
    public void LSK_UpdateScoreOfLevel_LevelUp(int id, int level, int score)
    {
        if (!m_UserIsValid)
        {
            return;
        }
        Debug.LogError("LSK_UpdateScoreOfLevel_LevelUp = " + score);
        // The level is sent as its decimal string, and the reply is handled by the chained
        // callback below.
        MonoSingleton<AspNetConnect>.instance.UpdateScoreOfLevel(id.ToString(), level.ToString(), score.ToString(), LSK_UpdateScoreOfLevel_LevelUpCB);
    }

    void LSK_UpdateScoreOfLevel_LevelUpCB(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                string strResult = response.DataAsText;
                // The level rank is refreshed only after the score write is confirmed, so the rank
                // reflects the new score.
                if (strResult.Equals("update success"))
                {
                    // The follow-up rank request uses GameConfig.nLevel, not the level that was
                    // submitted. The two must match when this reply arrives.
                    LSK_RankOfLevel_LevelUp(MonoSingleton<AspNetSave>.instance.userID, GameConfig.nLevel);
                    Debug.Log("set level socre success");
                }
                else
                {
                    Debug.Log("set level score error");
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "no exception");
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debug.Log("aborted");
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("connection time out");
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debug.Log("time out");
                break;
            default:
                Debug.Log("unkowned error");
                break;
        }
    }
    // 不通知主页面更新
    public void LSK_UpdateUser_LevelUp(int id, string country, string province, string city, int score)
    {
        if (!m_UserIsValid)
        {
            return;
        }
        // Unlike LSK_UpdateUser, a callback is attached here so that success leads to a global
        // rank refresh.
        MonoSingleton<AspNetConnect>.instance.UpdateUser(id.ToString(), country, province, city, score.ToString(), LSK_UpdateUser_LevelUpCB);
    }

    void LSK_UpdateUser_LevelUpCB(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            // The request finished without any problem.
            case HTTPRequestStates.Finished:
                // Any finished reply starts the global rank request, whatever the body says. This
                // chains update user, then global rank.
                MonoSingleton<AspNet>.instance.LSK_RankOfGame_LevelUp(MonoSingleton<AspNetSave>.instance.userID, "global");
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "no exception");
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debug.Log("aborted");
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("connection time out");
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debug.Log("time out");
                break;
            default:
                Debug.Log("unkowned error");
                break;
        }
    }

    public void LSK_RankOfGame_LevelUp(int id, string type)
    {
        if (!m_UserIsValid)
        {
            return;
        }
        // Overwrites the same shared rankType as LSK_RankOfGame.
        MonoSingleton<AspNet>.instance.rankType = type;
        MonoSingleton<AspNetConnect>.instance.RankOfGame(id.ToString(), type, LSK_RankOfGame_LevelUpCB);
    }
    void LSK_RankOfGame_LevelUpCB(HTTPRequest request, HTTPResponse response)
    {
        switch (request.State)
        {
            case HTTPRequestStates.Finished:
                string strResult = response.DataAsText;
                Debug.Log("LSK_RankOfGame_LevelUpCB result = " + strResult);
                // This parse is looser than LSK_RankOfGameCB. Two sections are enough and the type
                // is not checked, so the last row's sixth field is stored as the game rank for any
                // type.
                if (strResult.Contains("|") && strResult.Contains("#"))
                {
                    string[] sections = strResult.Split('#');
                    if (sections.Length >= 2)
                    {
                        string[] userInfo = sections[sections.Length - 1].Split('|');
                        if (userInfo.Length == 6)
                        {
                            int userrank = System.Convert.ToInt32(userInfo[5]);
                            Debug.LogError("LSK_RankOfGame_LevelUpCB rank =" + userrank);
                            MonoSingleton<AspNetSave>.instance.setRankOfGame(userrank);
                        }
                    }
                }
                break;

            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log(request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "no exception");
                // Success is never passed to the popup, but failures are. They are sent whenever
                // the popup exists, even if it is hidden.
                if (PopUpRank_Cover.instance)
                {
                    PopUpRank_Cover.instance.callback_GameRank("error");
                }
                break;

            // The request aborted, initiated by the user.
            case HTTPRequestStates.Aborted:
                Debug.Log("aborted");
                if (PopUpRank_Cover.instance)
                {
                    PopUpRank_Cover.instance.callback_GameRank("error");
                }
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("connection time out");
                if (PopUpRank_Cover.instance)
                {
                    PopUpRank_Cover.instance.callback_GameRank("timeout");
                }
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                if (PopUpRank_Cover.instance)
                {
                    PopUpRank_Cover.instance.callback_GameRank("timeout");
                }
                Debug.Log("time out");
                break;
            default:
                if (PopUpRank_Cover.instance)
                {
                    PopUpRank_Cover.instance.callback_GameRank("error");
                }
                Debug.Log("unkowned error");
                break;
        }
    }
}
