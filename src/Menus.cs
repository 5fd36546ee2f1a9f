using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class Menus : MonoBehaviour
{
    internal sealed partial class ec : Boo.Lang.GenericGenerator<object>
    {
        internal sealed partial class ed : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            public override bool MoveNext()
            {
                if (_state == 1) return false;

                if (Input.GetJoystickNames().Length > 0) IsController = true;
                else
                {
                    IsController = false;
                    return false;
                }

                if (!(ControllerAxis(5) >= 0.1f)) ze.TriggerLeftReleased = true;
                if (!(ControllerAxis(4) >= 0.1f)) ze.TriggerRightReleased = true;
                if (!IsVR)
                {
                    if (!(Mathf.Abs(ControllerAxis(1)) <= 0.5f) && !ze.ShiftedY || !(Mathf.Abs(ControllerAxis(0)) <= 0.5f) && !ze.ShiftedX)
                    {
                        yx = 0;
                        yy = 0;
                        if (!(ControllerAxis(1) <= 0.5f)) yy = -1;
                        else if (!(ControllerAxis(1) >= -0.5f)) yy = 1;
                        if (!(ControllerAxis(0) <= 0.5f)) yx = 1;
                        else if (!(ControllerAxis(0) >= -0.5f)) yx = -1;
                        if (yy != 0) ze.ShiftedY = true;
                        if (yx != 0) ze.ShiftedX = true;
                        if (ze.ChosenButton == null)
                        {
                            if (yy == -1) ze.CurrentY = 999999;
                            else if (yy == 1) ze.CurrentY = -999999;
                            if (yx == -1) ze.CurrentX = 999999;
                            else if (yx == 1) ze.CurrentX = -999999;
                        }

                        if (yy == -1 || yy == 1)
                        {
                            yz = new List<GameObject>();
                            for (za = 0; za < ze.Buttons.Length; za++)
                                if (ze.Buttons[za].activeInHierarchy &&
                                    ((GUITexture) ze.Buttons[za].GetComponent(typeof(GUITexture))).enabled &&
                                    ze.Buttons[za] != ze.ChosenButton)
                                {
                                    if (yy != -1 || !(((GUITexture) ze.Buttons[za].GetComponent(typeof(GUITexture)))
                                            .pixelInset.y < ze.CurrentY))
                                        if (yy != 1 || ((GUITexture) ze.Buttons[za]
                                                .GetComponent(typeof(GUITexture))).pixelInset.y <=
                                            ze.CurrentY)
                                            continue;
                                    yz.Add(ze.Buttons[za]);
                                }

                            zb = null;
                            if (yy == -1) zc = -99999;
                            else zc = 99999;
                            zd = 99999;
                            if (ze.ChosenButton != null)
                                for (za = 0; za < yz.Count; za++)
                                    if (!(Mathf.Abs(((GUITexture) yz[za].GetComponent(typeof(GUITexture)))
                                            .pixelInset.x -
                                        ((GUITexture) ze.ChosenButton.GetComponent(typeof(GUITexture)))
                                        .pixelInset.x) >= zd))
                                        zd = Mathf.Abs(((GUITexture) yz[za]
                                                .GetComponent(typeof(GUITexture))).pixelInset.x -
                                            ((GUITexture) ze.ChosenButton.GetComponent(typeof(GUITexture)))
                                            .pixelInset.x);
                            for (za = 0; za < yz.Count; za++)
                            {
                                if (!(ze.ChosenButton == null))
                                    if (Mathf.Abs(((GUITexture) yz[za].GetComponent(typeof(GUITexture)))
                                            .pixelInset.x - ((GUITexture) ze.ChosenButton
                                            .GetComponent(typeof(GUITexture))).pixelInset.x) >=
                                        zd + 5 * Settings.Scale)
                                        continue;
                                if (yy != -1 || !(((GUITexture) yz[za].GetComponent(typeof(GUITexture)))
                                        .pixelInset.y > zc))
                                    if (yy != 1 || !(((GUITexture) yz[za].GetComponent(typeof(GUITexture)))
                                            .pixelInset.y < zc))
                                        continue;
                                zc = ((GUITexture) yz[za].GetComponent(typeof(GUITexture))).pixelInset.y;
                                zb = yz[za];
                            }

                            if (zb != null) ze.HighlightButton(zb);
                        }

                        if (yx == -1 || yx == 1)
                        {
                            yz = new List<GameObject>();
                            for (za = 0; za < ze.Buttons.Length; za++)
                                if (ze.Buttons[za].activeInHierarchy &&
                                    ((GUITexture) ze.Buttons[za].GetComponent(typeof(GUITexture))).enabled &&
                                    ze.Buttons[za] != ze.ChosenButton)
                                {
                                    if (yx != -1 || !(((GUITexture) ze.Buttons[za].GetComponent(typeof(GUITexture)))
                                            .pixelInset.x < ze.CurrentX))
                                        if (yx != 1 || ((GUITexture) ze.Buttons[za]
                                                .GetComponent(typeof(GUITexture))).pixelInset.x <=
                                            ze.CurrentX)
                                            continue;
                                    yz.Add(ze.Buttons[za]);
                                }

                            zb = null;
                            if (yx == -1) zc = -99999;
                            else zc = 99999;
                            zd = 99999;
                            if (ze.ChosenButton != null)
                                for (za = 0; za < yz.Count; za++)
                                    if (!(Mathf.Abs(((GUITexture) yz[za].GetComponent(typeof(GUITexture)))
                                            .pixelInset.y -
                                        ((GUITexture) ze.ChosenButton.GetComponent(typeof(GUITexture)))
                                        .pixelInset.y) >= zd))
                                        zd = Mathf.Abs(((GUITexture) yz[za]
                                                .GetComponent(typeof(GUITexture))).pixelInset.y -
                                            ((GUITexture) ze.ChosenButton.GetComponent(typeof(GUITexture)))
                                            .pixelInset.y);
                            for (za = 0; za < yz.Count; za++)
                            {
                                if (!(ze.ChosenButton == null))
                                    if (Mathf.Abs(((GUITexture) yz[za].GetComponent(typeof(GUITexture)))
                                            .pixelInset.y - ((GUITexture) ze.ChosenButton
                                            .GetComponent(typeof(GUITexture))).pixelInset.y) >=
                                        zd + 5 * Settings.Scale)
                                        continue;
                                if (yx != -1 || !(((GUITexture) yz[za].GetComponent(typeof(GUITexture)))
                                        .pixelInset.x > zc))
                                    if (yx != 1 || !(((GUITexture) yz[za].GetComponent(typeof(GUITexture)))
                                            .pixelInset.x < zc))
                                        continue;
                                zc = ((GUITexture) yz[za].GetComponent(typeof(GUITexture))).pixelInset.x;
                                zb = yz[za];
                            }

                            if (zb != null) ze.HighlightButton(zb);
                            ze.HighlightButton(ze.ControllerHighestButton());
                        }
                    }

                    if (ze.ShiftedY && !(Mathf.Abs(ControllerAxis(1)) >= 0.4f)) ze.ShiftedY = false;
                    if (ze.ShiftedX && !(Mathf.Abs(ControllerAxis(0)) >= 0.4f)) ze.ShiftedX = false;
                }

                return YieldDefault(2);
            }
        }
    }

    [Serializable]
    internal sealed class VisualsGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal Menus self;

        [Serializable]
        internal sealed class VisualsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal Material material;
            internal Texture2D sourceTexture;
            internal Texture2D targetTexture;
            internal int textureIndex;
            internal UnityScript.Lang.Array items;
            internal int loopIndex;
            internal int innerIndex;
            internal int itemCount;
            internal int step;
            internal GUIText [] texts;
            internal Vector3 [] positions;
            internal Vector2 [] offsets;
            internal bool [] visible;
            internal bool [] finished;
            internal Transform [] transforms;
            internal int frame;
            internal int frameCount;
            internal Material [] materials;
            internal int materialIndex;
            internal Menus self;

            public VisualsEnumerator(Menus self_)
            {
                self = self_;
            }
        }

        public VisualsGenerator(Menus self_)
        {
            self = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new VisualsEnumerator(self);
        }
    }

    [Serializable]
    internal sealed class AdCacheGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal Menus self;

        [Serializable]
        internal sealed class AdCacheEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal int waitedSeconds;
            internal Menus self;

            public AdCacheEnumerator(Menus self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        if (!self.ForcedInitialVideoFetch)
                        {
                            waitedSeconds++;
                            if (waitedSeconds < self.VideoAdCacheDelay) return Yield(2, new WaitForSeconds(1f));
                        }

                        break;
                    default:
                        self.StartCoroutine_Auto(self.FetchPauseAd());
                        if (!self.HasRewardedVideos)
                        {
                            YieldDefault(1);
                            return false;
                        }

                        waitedSeconds = 0;
                        if (waitedSeconds < self.VideoAdCacheDelay) return Yield(2, new WaitForSeconds(1f));
                        break;
                }

                self.StartCoroutine("FetchVideo");
                YieldDefault(1);
                return false;
            }
        }

        public AdCacheGenerator(Menus self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new AdCacheEnumerator(self);
        }
    }

    [Serializable]
    internal sealed class LeaderboardLoadGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal Menus self;

        [Serializable]
        internal sealed class LeaderboardLoadEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal Menus self;

            public LeaderboardLoadEnumerator(Menus self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        self.GetScores(CurrentBoard + 1, self.LeaderboardsGotScores, self.LeaderboardsScoresFailed);
                        YieldDefault(1);
                        return false;
                }

                self.BoardsError.gameObject.SetActive(false);
                self.BoardsTitle.text = App.Leaderboards[CurrentBoard].Name.ToUpper();
                self.Loading(Loc.L("Getting Scores"));
                self.BoardsLeftNum.text = string.Empty;
                self.BoardsLeftName.text = string.Empty;
                self.BoardsLeftScore.text = string.Empty;
                self.BoardsRightNum.text = string.Empty;
                self.BoardsRightName.text = string.Empty;
                self.BoardsRightScore.text = string.Empty;
                return Yield(2, new WaitForSeconds(0.65f));
            }
        }

        public LeaderboardLoadGenerator(Menus self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new LeaderboardLoadEnumerator(self);
        }
    }

    [Serializable]
    internal sealed class ClaimPrizeGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal Menus self;

        [Serializable]
        internal sealed class ClaimPrizeEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal string deviceId;
            internal int verifyCode;
            internal Menus self;

            public ClaimPrizeEnumerator(Menus self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        self.DataLoaded(new string[] { "1" });
                        TutorialState++;
                        return false;
                }

                if (!(TimeUntilNextPrize <= 0)) return false;
                self.LoadingDark(Loc.L("Connecting to store"));
                if (!Saver.GetBoolean("ClaimedPrizeBefore"))
                {
                    FirstPrize = true;
                    Saver.Set("ClaimedPrizeBefore", true);
                    return Yield(2, new WaitForSeconds(1.5f));
                }

                FirstPrize = false;
                deviceId = Settings.DeviceID;
                deviceId = WWW.EscapeURL(deviceId);
                verifyCode = (deviceId.Length + 2) * (deviceId.Length + 5) * (deviceId.Length + 1);
                self.StartCoroutine_Auto(self.CallScript(App.SystemName + "/claiming.php?tag=" + deviceId + "&vcode=" + verifyCode, self.DataLoaded, self.RequestFailed));
                YieldDefault(1);
                return false;
            }
        }

        public ClaimPrizeGenerator(Menus self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ClaimPrizeEnumerator(self);
        }
    }

    [Serializable]
    internal sealed class ServerTimeGenerator : Boo.Lang.GenericGenerator<WWW>
    {
        internal bool paused;
        internal Menus self;

        [Serializable]
        internal sealed class ServerTimeEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, IEnumerator
        {
            internal WWW request;
            internal string [] parts;
            internal long serverTime;
            internal bool paused;
            internal Menus self;

            public ServerTimeEnumerator(bool Paused, Menus self_)
            {
                paused = Paused;
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        if (string.IsNullOrEmpty(request.error))
                        {
                            parts = System.Text.RegularExpressions.Regex.Split(request.text, ":");
                            serverTime = 0L;
                            if (parts.Length == 2 && parts[0] == "1" && long.TryParse(parts[1], out serverTime)) self.StoreServerTime(serverTime);
                            else ServerTimeSynced = false;
                        }
                        else ServerTimeSynced = false;

                        YieldDefault(1);
                        return false;
                }

                if (!SyncServerTime) return false;
                if (paused)
                {
                    self.LastPauseTime = DateTime.Now;
                    YieldDefault(1);
                    return false;
                }

                if (self.LastPauseTime != DefaultDate)
                    self.SupplementalServerSeconds = (int) (self.SupplementalServerSeconds +
                                                            Mathf.Clamp((float) DateTime.Now
                                                                    .Subtract(self.LastPauseTime)
                                                                    .TotalSeconds, 0f,
                                                                float.PositiveInfinity));
                if (self.SupplementalServerSeconds < 60 && self.SupplementalServerSeconds >= 0)
                {
                    YieldDefault(1);
                    return false;
                }

                request = new WWW("http://games.example/System/" + App.SystemName +
                                  "/firstScript.php?" + Settings.DeviceID);
                return Yield(2, request);
            }
        }

        public ServerTimeGenerator(bool Paused, Menus self_)
        {
            paused = Paused;
            self = self_;
        }

        public override IEnumerator<WWW> GetEnumerator()
        {
            return new ServerTimeEnumerator(paused, self);
        }
    }

    [Serializable]
    internal sealed class FindMatchGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal int mode;
        internal Menus self;

        [Serializable]
        internal sealed class FindMatchEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal WWWForm form;
            internal WWW request;
            internal float minimumWait;
            internal bool cancelled;
            internal float elapsed;
            internal int mode;
            internal Menus self;

            public FindMatchEnumerator(int Mode, Menus self_)
            {
                mode = Mode;
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        NextMode = mode;
                        IsFriendMatch = false;
                        RematchData.Clear();
                        GenerateRandom();
                        self.LoadingExit(Loc.L("Finding match"));
                        form = new WWWForm();
                        form.AddField("SystemName", App.MultiplayerName);
                        form.AddField("DeviceID", Settings.DeviceID);
                        form.AddField("GameMode", NextMode.ToString());
                        form.AddField("OpponentDatabaseID", "0");
                        form.AddField("Advantage", Advantage);
                        form.AddField("Level", self.Level().ToString());
                        form.AddField("Wins", Saver.GetInt("totalWins"));
                        form.AddField("Losses", Saver.GetInt("totalLosses"));
                        request = new WWW("http://games.example/System/" + App.SystemName +
                                          "/GameRetrieve.php", form);
                        minimumWait = Random.Range(0.5f, 5f);
                        cancelled = false;
                        elapsed = 0f;
                        break;
                }

                if (!request.isDone && elapsed < 20 || elapsed < minimumWait)
                {
                    if (SelectedButton == "EXIT")
                    {
                        cancelled = true;
                        elapsed = 999;
                    }

                    elapsed = elapsed + Time.deltaTime;
                    return YieldDefault(2);
                }

                self.Hid("Loading");
                if (request.isDone && string.IsNullOrEmpty(request.error) && !cancelled && request.text != string.Empty)
                    self.StartMatch(request.text);
                else if (!cancelled)
                {
                    if (!string.IsNullOrEmpty(request.error)) Debug.Log(request.error);
                    self.Popup(Loc.L("MatchmakingFailed"), Loc.L("TryLater"));
                }

                request.Dispose();
                YieldDefault(1);
                return false;
            }
        }

        public FindMatchGenerator(int Mode, Menus self_)
        {
            mode = Mode;
            self = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new FindMatchEnumerator(mode, self);
        }
    }

    [Serializable]
    internal sealed class ReportMatchGenerator : Boo.Lang.GenericGenerator<WWW>
    {
        internal Menus self;

        [Serializable]
        internal sealed class ReportMatchEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, IEnumerator
        {
            internal WWWForm form;
            internal WWW request;
            internal Menus self;

            public ReportMatchEnumerator(Menus self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        YieldDefault(1);
                        return false;
                }

                if (MatchAction.Length > Menu.MinActionForReporting)
                {
                    self.SendMessage("MatchPrefixGenerate");
                    form = new WWWForm();
                    form.AddField("SystemName", App.MultiplayerName);
                    form.AddField("DeviceID", Settings.DeviceID);
                    form.AddField("Advantage", Advantage);
                    form.AddField("Level", self.Level().ToString());
                    form.AddField("GameMode", Mathf.Abs(GameMode).ToString());
                    form.AddField("PlayerName", WWW.EscapeURL(PlayerName));
                    form.AddField("RandomSeed", RandomSeed.ToString());
                    form.AddField("MatchPrefix", MatchPrefix);
                    form.AddField("MatchAction", MatchAction);
                    request = new WWW("http://games.example/System/" + App.SystemName +
                                      "/GameReport.php", form);
                    return Yield(2, request);
                }

                YieldDefault(1);
                return false;
            }
        }

        public ReportMatchGenerator(Menus self_)
        {
            self = self_;
        }

        public override IEnumerator<WWW> GetEnumerator()
        {
            return new ReportMatchEnumerator(self);
        }
    }

    [Serializable]
    internal sealed class RematchWaitGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal Menus self;

        [Serializable]
        internal sealed class RematchWaitEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal WWWForm form;
            internal WWW request;
            internal float timer;
            internal float thinkTime;
            internal float waitTime;
            internal float acceptChance;
            internal string message;
            internal Menus self;

            public RematchWaitEnumerator(Menus self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return Think();
                    case 3:
                        return AwaitReply();
                    case 4:
                        return Linger();
                }

                RematchResponse = 0;
                WaitingForRematch = false;
                if (IsSim && RematchData.length == 0)
                {
                    form = new WWWForm();
                    form.AddField("SystemName", App.MultiplayerName);
                    form.AddField("DeviceID", Settings.DeviceID);
                    form.AddField("GameMode", NextMode.ToString());
                    form.AddField("OpponentDatabaseID", OpponentDatabaseID);
                    form.AddField("Advantage", Advantage);
                    form.AddField("Level", self.Level().ToString());
                    form.AddField("Wins", Saver.GetInt("totalWins"));
                    form.AddField("Losses", Saver.GetInt("totalLosses"));
                    request = new WWW("http://games.example/System/" + App.SystemName +
                                      "/GameRetrieve.php", form);
                }

                timer = 0f;
                thinkTime = Random.Range(0.5f, 10f);
                waitTime = Random.Range(6f, 25f);
                acceptChance = Random.Range(0f, 1f);
                if (!IsSim)
                {
                    YieldDefault(1);
                    return false;
                }

                return Think();
            }

            private bool Think()
            {
                if (timer < thinkTime)
                {
                    timer = timer + Time.deltaTime;
                    return YieldDefault(2);
                }

                if (!(acceptChance >= 0.2f))
                {
                    self.SendMessage("RematchDeniedByOpponent", SendMessageOptions.DontRequireReceiver);
                    return false;
                }

                if (RematchData.length > 0)
                {
                    message = RematchData[0].ToString();
                    RematchData.RemoveAt(0);
                    self.StartCoroutine_Auto(self.RematchRequestedByOpponent(message));
                    timer = 0f;
                    return Linger();
                }

                return AwaitReply();
            }

            private bool AwaitReply()
            {
                if (!request.isDone) return YieldDefault(3);

                if (string.IsNullOrEmpty(request.error))
                    if (request.text == string.Empty)
                        self.SendMessage("RematchDeniedByOpponent", SendMessageOptions.DontRequireReceiver);
                    else
                    {
                        RematchData = new UnityScript.Lang.Array(System.Text.RegularExpressions.Regex.Split(request.text, ",,,,,,,,"));
                        message = RematchData[0].ToString();
                        RematchData.RemoveAt(0);
                        self.StartCoroutine_Auto(self.RematchRequestedByOpponent(message));
                    }
                else self.SendMessage("RematchDeniedByOpponent", SendMessageOptions.DontRequireReceiver);

                timer = 0f;
                return Linger();
            }

            private bool Linger()
            {
                if (timer < waitTime)
                {
                    timer = timer + Time.deltaTime;
                    return YieldDefault(4);
                }

                if (IsSim)
                    self.SendMessage("RematchDeniedByOpponent",
                        SendMessageOptions.DontRequireReceiver);
                YieldDefault(1);
                return false;
            }
        }

        public RematchWaitGenerator(Menus self_)
        {
            self = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new RematchWaitEnumerator(self);
        }
    }

    [Serializable]
    internal sealed class RematchRequestGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal string message;
        internal Menus self;

        [Serializable]
        internal sealed class RematchRequestEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal string message;
            internal Menus self;

            public RematchRequestEnumerator(string Message, Menus self_)
            {
                message = Message;
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        RematchResponse = 1;
                        if (NewUI != null) self.GameOverSpeech.text = Loc.L("GO_PlayAgain");
                        else self.Get("GameOverSpeech").GetComponent<GUIText>().text = Loc.L("GO_PlayAgain");
                        break;
                }

                if (!WaitingForRematch) return YieldDefault(2);
                if (RematchResponse == 1) self.RematchStart(message);
                YieldDefault(1);
                return false;
            }
        }

        public RematchRequestGenerator(string Message, Menus self_)
        {
            message = Message;
            self = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new RematchRequestEnumerator(message, self);
        }
    }

    [Serializable]
    internal sealed partial class gk : Boo.Lang.GenericGenerator<object>
    {
        internal Menus afa;

        [Serializable]
        internal sealed partial class gl : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal Menus afb;

            public gl(Menus self_)
            {
                afb = self_;
            }
        }

        public gk(Menus self_)
        {
            afa = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new gl(afa);
        }
    }
}
