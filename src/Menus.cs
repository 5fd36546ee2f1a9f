/*
 * Drives the game's menus: hand-written coroutine state machines handle controller navigation
 * between GUITexture buttons, ad caching, server-time sync, daily prize claims, leaderboard pages,
 * and matchmaking with rematches. Each generator class holds the Menus instance in self and hands
 * out an enumerator whose MoveNext reads _state to decide where to resume: 1 means finished,
 * higher values name a resume point, and other values start from the top. Start launches the
 * controller, ad-cache and server-time coroutines, and OnApplicationPause reruns the server-time
 * step. The rest run when started through the starter methods, LeaderboardLoad for instance from
 * LeaderboardsWasPressed. Server calls go through CallScript or a WWW posted with a WWWForm, and
 * their results land in static fields (server clock, match record, rematch queue) that the prize,
 * leaderboard and match code read later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class Menus : MonoBehaviour
{
    internal sealed partial class ControllerNavigationGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal sealed partial class ControllerNavigationEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// Runs once per frame while a joystick is attached. When none is attached, it sets
            /// IsController false and ends, so controller navigation stays off until this coroutine
            /// is started again. A stick push moves the highlight only when its axis passes 0.5
            /// while the matching Shifted flag is clear.
            /// </summary>
            public override bool MoveNext()
            {
                if (_state == 1) return false;

                if (Input.GetJoystickNames().Length > 0) IsController = true;
                else
                {
                    IsController = false;
                    return false;
                }

                // Triggers count as released once their axis reads under 0.1. This loop only ever
                // sets these flags to true.
                if (!(ControllerAxis(5) >= 0.1f)) self.TriggerLeftReleased = true;
                if (!(ControllerAxis(4) >= 0.1f)) self.TriggerRightReleased = true;
                if (!IsVR)
                {
                    if (!(Mathf.Abs(ControllerAxis(1)) <= 0.5f) && !self.ShiftedY || !(Mathf.Abs(ControllerAxis(0)) <= 0.5f) && !self.ShiftedX)
                    {
                        directionX = 0;
                        directionY = 0;
                        // A positive reading on axis 1 gives directionY -1, which selects buttons
                        // with a smaller pixelInset.y, lower on screen since screen coordinates
                        // count up from the bottom. Axis 0 maps directly, with positive meaning
                        // right.
                        if (!(ControllerAxis(1) <= 0.5f)) directionY = -1;
                        else if (!(ControllerAxis(1) >= -0.5f)) directionY = 1;
                        if (!(ControllerAxis(0) <= 0.5f)) directionX = 1;
                        else if (!(ControllerAxis(0) >= -0.5f)) directionX = -1;
                        // Both directions can be set in the same frame. The vertical block then
                        // runs before the horizontal one.
                        if (directionY != 0) self.ShiftedY = true;
                        if (directionX != 0) self.ShiftedX = true;
                        // With nothing highlighted yet, CurrentY or CurrentX is pushed far past
                        // any inset so every visible button passes the direction filter below. For
                        // example, moving down sets CurrentY to 999999, and the button with the
                        // highest y is then picked.
                        if (self.ChosenButton == null)
                        {
                            if (directionY == -1) self.CurrentY = 999999;
                            else if (directionY == 1) self.CurrentY = -999999;
                            if (directionX == -1) self.CurrentX = 999999;
                            else if (directionX == 1) self.CurrentX = -999999;
                        }

                        if (directionY == -1 || directionY == 1)
                        {
                            // Candidates are active buttons with an enabled GUITexture, other than
                            // the chosen one, lying strictly beyond CurrentY in the pushed
                            // direction: y < CurrentY for down and y > CurrentY for up.
                            candidates = new List<GameObject>();
                            for (index = 0; index < self.Buttons.Length; index++)
                                if (self.Buttons[index].activeInHierarchy &&
                                    ((GUITexture) self.Buttons[index].GetComponent(typeof(GUITexture))).enabled &&
                                    self.Buttons[index] != self.ChosenButton)
                                {
                                    if (directionY != -1 || !(((GUITexture) self.Buttons[index].GetComponent(typeof(GUITexture)))
                                            .pixelInset.y < self.CurrentY))
                                        if (directionY != 1 || ((GUITexture) self.Buttons[index]
                                                .GetComponent(typeof(GUITexture))).pixelInset.y <=
                                            self.CurrentY)
                                            continue;
                                    candidates.Add(self.Buttons[index]);
                                }

                            // nearestPosition starts on the far side of the search so any real
                            // inset beats it. Moving down then keeps the largest y and moving up
                            // the smallest, which is the closest row in that direction.
                            nextButton = null;
                            if (directionY == -1) nearestPosition = -99999;
                            else nearestPosition = 99999;
                            smallestOffset = 99999;
                            // smallestOffset becomes the least horizontal distance from the chosen
                            // button to any candidate. With no chosen button it stays 99999, and
                            // the column test below is skipped.
                            if (self.ChosenButton != null)
                                for (index = 0; index < candidates.Count; index++)
                                    if (!(Mathf.Abs(((GUITexture) candidates[index].GetComponent(typeof(GUITexture)))
                                            .pixelInset.x -
                                        ((GUITexture) self.ChosenButton.GetComponent(typeof(GUITexture)))
                                        .pixelInset.x) >= smallestOffset))
                                        smallestOffset = Mathf.Abs(((GUITexture) candidates[index]
                                                .GetComponent(typeof(GUITexture))).pixelInset.x -
                                            ((GUITexture) self.ChosenButton.GetComponent(typeof(GUITexture)))
                                            .pixelInset.x);
                            for (index = 0; index < candidates.Count; index++)
                            {
                                // Only candidates within 5 × Settings.Scale pixels of that least
                                // offset count, which keeps the move in the nearest column.
                                // Example at scale 1: with the chosen button at x 100, candidates
                                // A (x 100, y 200), B (x 300, y 250) and C (x 102, y 100) give an
                                // offset of 0. B is dropped, and moving down picks A, the higher
                                // of A and C.
                                if (!(self.ChosenButton == null))
                                    if (Mathf.Abs(((GUITexture) candidates[index].GetComponent(typeof(GUITexture)))
                                            .pixelInset.x - ((GUITexture) self.ChosenButton
                                            .GetComponent(typeof(GUITexture))).pixelInset.x) >=
                                        smallestOffset + 5 * Settings.Scale)
                                        continue;
                                if (directionY != -1 || !(((GUITexture) candidates[index].GetComponent(typeof(GUITexture)))
                                        .pixelInset.y > nearestPosition))
                                    if (directionY != 1 || !(((GUITexture) candidates[index].GetComponent(typeof(GUITexture)))
                                            .pixelInset.y < nearestPosition))
                                        continue;
                                nearestPosition = ((GUITexture) candidates[index].GetComponent(typeof(GUITexture))).pixelInset.y;
                                nextButton = candidates[index];
                            }

                            // When no candidate qualifies, the highlight stays where it is.
                            if (nextButton != null) self.HighlightButton(nextButton);
                        }

                        // The horizontal move mirrors the vertical one with the axes swapped.
                        // Candidates must lie beyond CurrentX, the column test becomes a row test
                        // on y, and moving left keeps the largest x while moving right keeps the
                        // smallest.
                        if (directionX == -1 || directionX == 1)
                        {
                            candidates = new List<GameObject>();
                            for (index = 0; index < self.Buttons.Length; index++)
                                if (self.Buttons[index].activeInHierarchy &&
                                    ((GUITexture) self.Buttons[index].GetComponent(typeof(GUITexture))).enabled &&
                                    self.Buttons[index] != self.ChosenButton)
                                {
                                    if (directionX != -1 || !(((GUITexture) self.Buttons[index].GetComponent(typeof(GUITexture)))
                                            .pixelInset.x < self.CurrentX))
                                        if (directionX != 1 || ((GUITexture) self.Buttons[index]
                                                .GetComponent(typeof(GUITexture))).pixelInset.x <=
                                            self.CurrentX)
                                            continue;
                                    candidates.Add(self.Buttons[index]);
                                }

                            nextButton = null;
                            if (directionX == -1) nearestPosition = -99999;
                            else nearestPosition = 99999;
                            smallestOffset = 99999;
                            if (self.ChosenButton != null)
                                for (index = 0; index < candidates.Count; index++)
                                    if (!(Mathf.Abs(((GUITexture) candidates[index].GetComponent(typeof(GUITexture)))
                                            .pixelInset.y -
                                        ((GUITexture) self.ChosenButton.GetComponent(typeof(GUITexture)))
                                        .pixelInset.y) >= smallestOffset))
                                        smallestOffset = Mathf.Abs(((GUITexture) candidates[index]
                                                .GetComponent(typeof(GUITexture))).pixelInset.y -
                                            ((GUITexture) self.ChosenButton.GetComponent(typeof(GUITexture)))
                                            .pixelInset.y);
                            for (index = 0; index < candidates.Count; index++)
                            {
                                if (!(self.ChosenButton == null))
                                    if (Mathf.Abs(((GUITexture) candidates[index].GetComponent(typeof(GUITexture)))
                                            .pixelInset.y - ((GUITexture) self.ChosenButton
                                            .GetComponent(typeof(GUITexture))).pixelInset.y) >=
                                        smallestOffset + 5 * Settings.Scale)
                                        continue;
                                if (directionX != -1 || !(((GUITexture) candidates[index].GetComponent(typeof(GUITexture)))
                                        .pixelInset.x > nearestPosition))
                                    if (directionX != 1 || !(((GUITexture) candidates[index].GetComponent(typeof(GUITexture)))
                                            .pixelInset.x < nearestPosition))
                                        continue;
                                nearestPosition = ((GUITexture) candidates[index].GetComponent(typeof(GUITexture))).pixelInset.x;
                                nextButton = candidates[index];
                            }

                            if (nextButton != null) self.HighlightButton(nextButton);
                            self.HighlightButton(self.ControllerHighestButton());
                        }
                    }

                    // The 0.4 release point sits below the 0.5 push point, so holding the stick
                    // moves one step rather than one per frame. A stick resting near the threshold
                    // also does not flicker between pushed and released.
                    if (self.ShiftedY && !(Mathf.Abs(ControllerAxis(1)) >= 0.4f)) self.ShiftedY = false;
                    if (self.ShiftedX && !(Mathf.Abs(ControllerAxis(0)) >= 0.4f)) self.ShiftedX = false;
                }

                // Yielding null resumes on the next frame. Since only state 1 ends the loop,
                // MoveNext reruns from the top each frame.
                return YieldDefault(2);
            }
        }
    }

    /// <summary>
    /// Its enumerator returns false on the first MoveNext, so a coroutine started from it finishes
    /// at once.
    /// </summary>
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

            public override bool MoveNext()
            {
                return false;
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

    /// <summary>
    /// Starts the pause-ad fetch at once. Then, if rewarded videos are enabled, it counts
    /// VideoAdCacheDelay one-second waits before starting FetchVideo. Example: with a delay of 3,
    /// waitedSeconds goes 0, 1, 2, 3 across three one-second waits, so FetchVideo starts about 3
    /// seconds in. A delay of 0 or less starts it immediately.
    /// </summary>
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
                        // Setting ForcedInitialVideoFetch elsewhere cuts the wait short at the
                        // next one-second tick.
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
                            // Without rewarded videos, this coroutine never starts a video fetch.
                            YieldDefault(1);
                            return false;
                        }

                        waitedSeconds = 0;
                        if (waitedSeconds < self.VideoAdCacheDelay) return Yield(2, new WaitForSeconds(1f));
                        break;
                }

                // FetchVideo is started by its name as a string, so the method must exist on this
                // component under exactly that name. A coroutine started this way can also be
                // stopped by that name.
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

    /// <summary>
    /// Clears the page, shows a loading message, waits 0.65 seconds, then asks the server for
    /// scores. The answer arrives later through LeaderboardsGotScores or LeaderboardsScoresFailed,
    /// not through this coroutine.
    /// </summary>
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
                        // The server numbers boards from 1, while CurrentBoard is a 0-based index
                        // into App.Leaderboards. CurrentBoard is read again after the wait, so a
                        // board change during those 0.65 seconds fetches the newer board.
                        self.GetScores(CurrentBoard + 1, self.LeaderboardsGotScores, self.LeaderboardsScoresFailed);
                        YieldDefault(1);
                        return false;
                }

                // Hides any error left by an earlier failed load before the new attempt.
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

    /// <summary>
    /// Claims the daily prize when TimeUntilNextPrize is zero and does nothing otherwise. The first
    /// claim on a device is granted locally after a 1.5-second pause with no server call. Later
    /// claims go to claiming.php and are settled by DataLoaded or RequestFailed.
    /// </summary>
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
                        // Feeds DataLoaded the same "1" that a successful server reply starts
                        // with, so the first prize takes the normal success path. TutorialState
                        // then advances by one.
                        self.DataLoaded(new string[] { "1" });
                        TutorialState++;
                        return false;
                }

                if (!(TimeUntilNextPrize <= 0)) return false;
                self.LoadingDark(Loc.L("Connecting to store"));
                // The flag is stored before the wait, so a second call during those 1.5 seconds
                // already takes the server path.
                if (!Saver.GetBoolean("ClaimedPrizeBefore"))
                {
                    FirstPrize = true;
                    Saver.Set("ClaimedPrizeBefore", true);
                    return Yield(2, new WaitForSeconds(1.5f));
                }

                FirstPrize = false;
                deviceId = Settings.DeviceID;
                deviceId = WWW.EscapeURL(deviceId);
                // verifyCode depends only on the length n of the escaped ID: (n + 2)(n + 5)(n +
                // 1). Example: n = 10 gives 12 × 15 × 11 = 1980. The length is taken after
                // EscapeURL, so characters that escape to %XX sequences add three each to n.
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

    /// <summary>
    /// Keeps ServerNow close to the server's clock across app pauses. On pause it only stamps
    /// LastPauseTime. On start or resume it adds the time spent paused to
    /// SupplementalServerSeconds, and it asks firstScript.php for the time again only when that
    /// total falls outside 0 to 59.
    /// </summary>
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
                        // A good reply is exactly "1:<seconds>". Anything else, or a network
                        // error, marks the time as unsynced, so ServerNow falls back to the device
                        // clock.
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

                // DefaultDate marks that no pause has been recorded, so the very first run adds
                // nothing. Negative spans, such as after the device clock is set back, are clamped
                // to 0.
                if (self.LastPauseTime != DefaultDate)
                    self.SupplementalServerSeconds = (int) (self.SupplementalServerSeconds +
                                                            Mathf.Clamp((float) DateTime.Now
                                                                    .Subtract(self.LastPauseTime)
                                                                    .TotalSeconds, 0f,
                                                                float.PositiveInfinity));
                // SupplementalServerSeconds starts at -1, so the first run always sends a request.
                // After a sync it is 0 and grows with each pause. Example: pauses of 45 and then
                // 30 seconds give 45 (no request) and then 75 (request).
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

    /// <summary>
    /// Asks GameRetrieve.php for a match in the given mode while the loading screen offers an exit.
    /// The wait lasts at least a random 0.5 to 5 seconds and at most about 20 seconds. The result
    /// then starts a match, shows a failure popup, or is dropped if the player exited.
    /// </summary>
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
                        // Resets match state first. NextMode is also read by RematchWait,
                        // RematchData is emptied so no queued rematch from the last game carries
                        // over, and a fresh RandomSeed is drawn.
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
                        // Random.Range with floats includes both ends, so the minimum wait lies
                        // between 0.5 and 5 seconds.
                        minimumWait = Random.Range(0.5f, 5f);
                        cancelled = false;
                        elapsed = 0f;
                        break;
                }

                // && binds tighter than ||, so the loop runs while either the request is pending
                // with under 20 seconds elapsed, or the minimum wait is not yet over. A fast reply
                // is therefore held until minimumWait. Example: with minimumWait 3.2 and a reply
                // after 1 second, the loop ends at about 3.2 seconds.
                if (!request.isDone && elapsed < 20 || elapsed < minimumWait)
                {
                    // Pressing EXIT sets elapsed to 999, past both limits, so the loop ends on the
                    // next frame with cancelled set.
                    if (SelectedButton == "EXIT")
                    {
                        cancelled = true;
                        elapsed = 999;
                    }

                    elapsed = elapsed + Time.deltaTime;
                    return YieldDefault(2);
                }

                self.Hid("Loading");
                // A timeout leaves isDone false and so reports failure, and an empty body counts
                // as failure too. A cancelled search shows nothing.
                if (request.isDone && string.IsNullOrEmpty(request.error) && !cancelled && request.text != string.Empty)
                    self.StartMatch(request.text);
                else if (!cancelled)
                {
                    if (!string.IsNullOrEmpty(request.error)) Debug.Log(request.error);
                    self.Popup(Loc.L("MatchmakingFailed"), Loc.L("TryLater"));
                }

                // Dispose runs on every path out of the loop, including when the request is still
                // in flight after a timeout or exit.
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

    /// <summary>
    /// Uploads the finished match to GameReport.php and waits for the request to finish without
    /// reading the reply.
    /// </summary>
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

                // MinActionForReporting is read from the static Menu instance, and the length must
                // be strictly greater. With the default of 10, an 11-character MatchAction is sent
                // and a 10-character one is not.
                if (MatchAction.Length > Menu.MinActionForReporting)
                {
                    // MatchPrefix is rebuilt first so it matches the GameMode and RandomSeed sent
                    // in the same form.
                    self.SendMessage("MatchPrefixGenerate");
                    form = new WWWForm();
                    form.AddField("SystemName", App.MultiplayerName);
                    form.AddField("DeviceID", Settings.DeviceID);
                    form.AddField("Advantage", Advantage);
                    form.AddField("Level", self.Level().ToString());
                    // GameMode is sent as its absolute value, as in MatchPrefixGenerate, so a
                    // negative mode is reported the same as its positive.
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

    /// <summary>
    /// Plays out the opponent's side of a rematch while IsSim is set; otherwise it only resets
    /// RematchResponse and WaitingForRematch, then ends. It first waits 0.5 to 10 seconds, then
    /// refuses about one time in five. Otherwise it offers a rematch from queued or freshly fetched
    /// records and keeps the offer open for 6 to 25 seconds.
    /// </summary>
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

            /// <summary>
            /// Each phase yields with its own state (2 for Think, 3 for AwaitReply, 4 for Linger),
            /// so a resumed MoveNext goes straight back to the phase that was waiting.
            /// </summary>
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
                // A new request is sent only when no records are queued from an earlier reply. It
                // carries the current OpponentDatabaseID and NextMode and runs while Think is
                // counting, so its answer may already be in when AwaitReply checks it.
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

                // An acceptChance below 0.2 means a refusal, which is about one case in five.
                if (!(acceptChance >= 0.2f))
                {
                    self.SendMessage("RematchDeniedByOpponent", SendMessageOptions.DontRequireReceiver);
                    return false;
                }

                // Records queued from an earlier reply are used first, one per rematch, before any
                // server answer is awaited.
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
                // Waits frame by frame for the request sent at the start. This phase is reached
                // when Think found no queued records.
                if (!request.isDone) return YieldDefault(3);

                if (string.IsNullOrEmpty(request.error))
                    if (request.text == string.Empty)
                        self.SendMessage("RematchDeniedByOpponent", SendMessageOptions.DontRequireReceiver);
                    else
                    {
                        // One reply can hold several match records separated by eight commas. The
                        // first is offered now, and the rest stay in RematchData for later
                        // rematches.
                        RematchData = new UnityScript.Lang.Array(System.Text.RegularExpressions.Regex.Split(request.text, ",,,,,,,,"));
                        message = RematchData[0].ToString();
                        RematchData.RemoveAt(0);
                        self.StartCoroutine_Auto(self.RematchRequestedByOpponent(message));
                    }
                else self.SendMessage("RematchDeniedByOpponent", SendMessageOptions.DontRequireReceiver);

                timer = 0f;
                return Linger();
            }

            /// <summary>
            /// Keeps the offer open for waitTime seconds. If IsSim is still set afterwards,
            /// RematchDeniedByOpponent is sent.
            /// </summary>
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

    /// <summary>
    /// Shows the opponent's play-again line, sets RematchResponse to 1, then waits each frame until
    /// WaitingForRematch is set. The rematch starts only if RematchResponse is still 1 at that
    /// point. It will not start if another button was pressed, which sets the response to 2, or if
    /// RematchWait reset it to 0.
    /// </summary>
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
                        // NewUI selects between the UnityEngine.UI text field and the legacy
                        // GUIText found through Get.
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
        internal Menus self;

        [Serializable]
        internal sealed partial class gl : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal Menus self;

            public gl(Menus self_)
            {
                self = self_;
            }
        }

        public gk(Menus self_)
        {
            self = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new gl(self);
        }
    }
    /// <summary>
    /// Set in Awake so other code can reach this instance, as ReportMatch does for
    /// MinActionForReporting. With several Menus objects, the last one to wake wins.
    /// </summary>
    public static Menus Menu;

    //Unity's life cycle
    public virtual void Awake()
    {
        Menu = this;
    }

    /// <summary>
    /// Sets up the subsystems, then starts three coroutines. The navigation loop runs every frame,
    /// the ad cache runs once, and the server-time sync contacts the server because
    /// SupplementalServerSeconds is still -1.
    /// </summary>
    public virtual void Start()
    {
        if (IsVR) VRSetup();
        InitializeLoading();
        InitializePopup();
        InitializeFade();
        InitializeAudio();
        InitializeIAP();
        InitializePush();
        StartCoroutine(new ControllerNavigationGenerator(this).GetEnumerator());
        StartCoroutine(AdCache());
        StartCoroutine(ServerTime(false));
    }

    public virtual void Update()
    {
        CheckButtons();
    }

    /// <summary>
    /// Unity calls this with true when the app loses focus to the background and with false when it
    /// returns. ServerTime then either records the pause or catches up.
    /// </summary>
    public virtual void OnApplicationPause(bool Paused)
    {
        StartCoroutine(ServerTime(Paused));
    }

    //The generators' starters
    public virtual IEnumerator AdCache()
    {
        // Each starter builds a fresh generator, so every call gets its own enumerator state.
        // Starting one twice runs two independent copies.
        return new AdCacheGenerator(this).GetEnumerator();
    }

    public virtual IEnumerator LeaderboardLoad()
    {
        return new LeaderboardLoadGenerator(this).GetEnumerator();
    }

    public virtual IEnumerator ClaimPrize()
    {
        return new ClaimPrizeGenerator(this).GetEnumerator();
    }

    public virtual IEnumerator ServerTime(bool Paused)
    {
        return new ServerTimeGenerator(Paused, this).GetEnumerator();
    }

    public virtual IEnumerator FindMatch(int Mode)
    {
        return new FindMatchGenerator(Mode, this).GetEnumerator();
    }

    public virtual IEnumerator ReportMatch()
    {
        return new ReportMatchGenerator(this).GetEnumerator();
    }

    public virtual IEnumerator RematchWait()
    {
        return new RematchWaitGenerator(this).GetEnumerator();
    }

    public virtual IEnumerator RematchRequestedByOpponent(string Message)
    {
        return new RematchRequestGenerator(Message, this).GetEnumerator();
    }

    //The game's server: the answer split at commas, or the error
    public virtual IEnumerator CallScript(string Path, Action<string[]> OnData, Action<string> OnFail)
    {
        // Path is appended to the server's System folder. For example, GetScores passes SystemName
        // + "/GetScores.php?board=" + Board.
        WWW Request = new WWW("http://games.example/System/" + Path);
        yield return Request;
        // An empty body still yields one empty field, since string.Split always returns at least
        // one element.
        if (string.IsNullOrEmpty(Request.error))
            OnData(Request.text.Split(','));
        else
            OnFail(Request.error);
    }

    /// <summary>
    /// Shared failure handler for CallScript callers. It hides the loading screen the caller showed
    /// and tells the player to try later.
    /// </summary>
    public virtual void RequestFailed(string Error)
    {
        Debug.Log(Error);
        Hid("Loading");
        Popup(Loc.L("Error"), Loc.L("TryLater"));
    }

    //Server time
    public static bool SyncServerTime = true;
    /// <summary>
    /// False until StoreServerTime runs, and false again after any failed sync. While false,
    /// ServerNow uses the device clock.
    /// </summary>
    public static bool ServerTimeSynced;
    /// <summary>
    /// Sentinel meaning no pause has been recorded. LastPauseTime starts with this value.
    /// </summary>
    public static DateTime DefaultDate = new DateTime(2000, 1, 1);
    public static long ServerSeconds;
    public static DateTime ServerSecondsReceived;
    public DateTime LastPauseTime = DefaultDate;
    /// <summary>
    /// -1 until the first successful sync, which forces the first ServerTime run to contact the
    /// server. StoreServerTime sets it to 0, and pauses add their seconds to it.
    /// </summary>
    public int SupplementalServerSeconds = -1;

    /// <summary>
    /// Records the server's seconds together with the local moment they arrived, so ServerNow can
    /// add the local time elapsed since then.
    /// </summary>
    public virtual void StoreServerTime(long Seconds)
    {
        ServerSeconds = Seconds;
        ServerSecondsReceived = DateTime.Now;
        ServerTimeSynced = true;
        SupplementalServerSeconds = 0;
    }

    //Now, in the server's seconds (this device's clock until synced)
    public static long ServerNow
    {
        get
        {
            if (!ServerTimeSynced) return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Example: ServerSeconds 1000 received 90.7 seconds ago gives 1090, because the cast
            // drops the fraction.
            return ServerSeconds + (long) DateTime.Now.Subtract(ServerSecondsReceived).TotalSeconds;
        }
    }

    //Prize
    public static bool FirstPrize;
    /// <summary>
    /// One day in seconds between prize claims.
    /// </summary>
    public static int PrizeWaitSeconds = 86400;

    public static long TimeUntilNextPrize
    {
        get
        {
            // Example: a claim stored at 1,000 with ServerNow at 50,000 gives 1,000 + 86,400 -
            // 50,000 = 37,400 seconds to go. Once the wait has passed, the result stays 0 and
            // never goes negative.
            return Math.Max(0, Saver.GetInt("LastPrizeClaim") + PrizeWaitSeconds - ServerNow);
        }
    }

    /// <summary>
    /// Handles the claim reply. Only a first field of exactly "1" grants the prize; it stamps
    /// LastPrizeClaim with ServerNow, saves at once, and sends PrizeClaimed to the components on
    /// this GameObject.
    /// </summary>
    public virtual void DataLoaded(string[] Data)
    {
        Hid("Loading");
        if (Data[0] == "1")
        {
            Saver.Set("LastPrizeClaim", (int) ServerNow);
            Saver.Save();
            SendMessage("PrizeClaimed", SendMessageOptions.DontRequireReceiver);
            Popup(Loc.L("PrizeHead"), Loc.L("PrizeBody"));
        }
        else
            Popup(Loc.L("Error"), Loc.L("PrizeDenied"));
    }

    //Leaderboards
    public static int CurrentBoard;
    /// <summary>
    /// Typed dynamic, so each text or gameObject access is resolved at run time. The objects
    /// assigned here must expose those members.
    /// </summary>
    public dynamic BoardsTitle;
    public dynamic BoardsError;
    public dynamic BoardsLeftNum;
    public dynamic BoardsLeftName;
    public dynamic BoardsLeftScore;
    public dynamic BoardsRightNum;
    public dynamic BoardsRightName;
    public dynamic BoardsRightScore;

    public virtual void GetScores(int Board, Action<string[]> OnData, Action<string> OnFail)
    {
        StartCoroutine(CallScript(App.SystemName + "/GetScores.php?board=" + Board, OnData, OnFail));
    }

    //Rank, name and score a player: the first half in the left column, the rest in the right
    public virtual void LeaderboardsGotScores(string[] Data)
    {
        Hid("Loading");
        // Data comes in triples of rank, escaped name and score. The integer division drops any
        // trailing partial triple.
        var Players = Data.Length / 3;
        string[] Columns = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        for (var i = 0; i < Players; i++)
        {
            // The left column takes the first (Players + 1) / 2 rows, so an odd count puts the
            // extra row on the left. Example: 5 players gives 3 rows on the left and 2 on the
            // right. An empty reply gives 0 players and blank columns.
            var Column = i < (Players + 1) / 2 ? 0 : 3;
            Columns[Column] += Data[i * 3] + ".\n";
            Columns[Column + 1] += WWW.UnEscapeURL(Data[i * 3 + 1]) + "\n";
            Columns[Column + 2] += Data[i * 3 + 2] + "\n";
        }
        BoardsLeftNum.text = Columns[0];
        BoardsLeftName.text = Columns[1];
        BoardsLeftScore.text = Columns[2];
        BoardsRightNum.text = Columns[3];
        BoardsRightName.text = Columns[4];
        BoardsRightScore.text = Columns[5];
    }

    /// <summary>
    /// LeaderboardLoad hides this error again on the next attempt.
    /// </summary>
    public virtual void LeaderboardsScoresFailed(string Error)
    {
        Debug.Log(Error);
        Hid("Loading");
        BoardsError.gameObject.SetActive(true);
    }

    public virtual void LeaderboardsWasPressed(string Name)
    {
        // Both moves wrap around. Previous adds Count before subtracting 1 because C#'s % keeps
        // the sign of a negative operand, so board 0 of 4 goes to (0 + 3) % 4 = 3. Any other name
        // opens the Boards panel on the current board, and every press reloads it.
        if (Name == "LeaderboardsNext")
            CurrentBoard = (CurrentBoard + 1) % App.Leaderboards.Count;
        else
            if (Name == "LeaderboardsPrevious")
                CurrentBoard = (CurrentBoard + App.Leaderboards.Count - 1) % App.Leaderboards.Count;
            else
                Sho("Boards");
        StartCoroutine(LeaderboardLoad());
    }

    //Matches
    public static int NextMode;
    public static bool IsFriendMatch;
    /// <summary>
    /// Queue of opponent records for later rematches. RematchWait fills it, and FindMatch clears
    /// it.
    /// </summary>
    public static UnityScript.Lang.Array RematchData = new UnityScript.Lang.Array();
    public static int Advantage;
    public static int GameMode;
    public static string PlayerName = string.Empty;
    public static string MatchPrefix = string.Empty;
    public static string MatchAction = string.Empty;
    public static int RandomSeed;
    public static int OpponentDatabaseID;
    public static string OpponentName = string.Empty;
    public static string OpponentMatchAction = string.Empty;
    /// <summary>
    /// Set by ReadMatch. RematchWait only plays the opponent's side while it is true.
    /// </summary>
    public static bool IsSim;
    /// <summary>
    /// 0 after RematchWait resets it, 1 while an opponent's rematch offer is open, and 2 once
    /// RematchWasPressed gets any name other than GameOverRematch.
    /// </summary>
    public static int RematchResponse;
    /// <summary>
    /// Set when GameOverRematch is pressed. RematchRequestedByOpponent waits for it before starting
    /// the rematch.
    /// </summary>
    public static bool WaitingForRematch;
    /// <summary>
    /// Reports need a MatchAction strictly longer than this many characters.
    /// </summary>
    public int MinActionForReporting = 10;
    public UnityEngine.UI.Text GameOverSpeech;

    public static void GenerateRandom()
    {
        // The int overload excludes the upper bound, so the seed lies between 1 and int.MaxValue -
        // 1 and is never 0.
        RandomSeed = Random.Range(1, int.MaxValue);
    }

    public virtual int Level()
    {
        // Never below 1, even when the saved level is 0 or negative.
        return Math.Max(1, Saver.GetInt("Level"));
    }

    public virtual void MatchPrefixGenerate()
    {
        // Example: GameMode -3 with RandomSeed 12345 gives "3-12345".
        MatchPrefix = Mathf.Abs(GameMode) + "-" + RandomSeed;
    }

    //A match record from the server: DatabaseID|GameMode|RandomSeed|PlayerName|MatchPrefix|MatchAction
    public virtual void ReadMatch(string Record)
    {
        // Field 4, the prefix, is not read. A malformed number makes int.Parse throw, which leaves
        // the later fields unchanged and IsSim unset.
        string[] Fields = Record.Split('|');
        OpponentDatabaseID = int.Parse(Fields[0]);
        GameMode = int.Parse(Fields[1]);
        RandomSeed = int.Parse(Fields[2]);
        OpponentName = WWW.UnEscapeURL(Fields[3]);
        OpponentMatchAction = Fields[5];
        IsSim = true;
    }

    /// <summary>
    /// MatchStarted goes to every component on this GameObject that has such a method; no receiver
    /// is required.
    /// </summary>
    public virtual void StartMatch(string Record)
    {
        ReadMatch(Record);
        SendMessage("MatchStarted", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void RematchStart(string Record)
    {
        ReadMatch(Record);
        SendMessage("RematchStarted", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void RematchWasPressed(string Name)
    {
        // Any other button name counts as declining the rematch.
        if (Name == "GameOverRematch")
            WaitingForRematch = true;
        else
            RematchResponse = 2;
    }

    internal sealed partial class ControllerNavigationGenerator
    {
        internal Menus self;

        public ControllerNavigationGenerator(Menus self_)
        {
            self = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new ControllerNavigationEnumerator(self);
        }

        internal sealed partial class ControllerNavigationEnumerator
        {
            /// <summary>
            /// These fields hold the navigation loop's working values between frames: the direction
            /// of the current push, the candidate list and the best match found so far.
            /// </summary>
            internal int directionX;
            internal int directionY;
            internal List<GameObject> candidates;
            internal int index;
            internal GameObject nextButton;
            internal float nearestPosition;
            internal float smallestOffset;
            internal Menus self;

            public ControllerNavigationEnumerator(Menus self_)
            {
                self = self_;
            }
        }
    }

    internal sealed partial class gk
    {
        internal sealed partial class gl
        {
            /// <summary>
            /// Returns false on the first call, so a coroutine started from gl stops at once.
            /// </summary>
            public override bool MoveNext()
            {
                return false;
            }
        }
    }
}
