using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Boo.Lang;
using UnityScript.Lang;
using HeyzapAds = Heyzap.HeyzapAds;

[System.Serializable]
public partial class Menus : MonoBehaviour
{
    public virtual void CheckButtons()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (HeyzapAds.OnBackPressed())
                return;
            if ((IsPublishingProject && PublishingCaptureBackButton))
                SendMessage("PublishingBackButton",SendMessageOptions.DontRequireReceiver);
            else
                Application.Quit();
        }

        //Create a new variable for the touches
        MouseTouched = Input.touchCount == 0 && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0));
        TouchCountLastFrame = Input.touchCount;
        if (!(MouseTouched))
            Touches = new CustomTouch[Input.touchCount];
        else
            Touches = new CustomTouch[(Input.touchCount  +  1)];
        var i = 0;
        for (i = 0; i < Input.touchCount; i++)
        {
            Touches[i] = new CustomTouch();
            Touches[i].fingerId = Input.GetTouch(i).fingerId;
            Touches[i].position = Input.GetTouch(i).position;
            Touches[i].phase = Input.GetTouch(i).phase;
            Touches[i].delta = Input.GetTouch(i).deltaPosition;
            Touches[i].time = Input.GetTouch(i).deltaTime;
        }

        if (MouseTouched)
        {
            Touches[i] = new CustomTouch();
            Touches[i].fingerId = 999;
            Touches[i].position =  Input.mousePosition;
            Touches[i].delta = (Touches[i].position  -  MousePositionLastFrame);
            Touches[i].time = Time.deltaTime;
            if ((Input.GetMouseButtonDown(0)))
            {
                Touches[i].phase = TouchPhase.Began;
            }
            else
                if ((Input.GetMouseButtonUp(0)))
                {
                    Touches[i].phase = TouchPhase.Ended;
                }
                else
                    if ((Input.GetMouseButton(0)))
                    {
                        if ((MousePositionLastFrame != (Vector2)Input.mousePosition))
                        {
                            Touches[i].phase = TouchPhase.Moved;
                        }
                        else
                            Touches[i].phase = TouchPhase.Stationary;
                    }

        }

        MousePositionLastFrame = Input.mousePosition;

        if (NewUI != null)
        {
            var TouchCount2 = 0;
            TouchObject[] ActiveButtons = new TouchObject[Touches.Length];

            if (Touches != null && Touches.Length > 0)
            {
                TouchesAll = new CustomTouch[Touches.Length];

                for (int i2 = 0; i2 < Touches.Length; i2++)
                {
                    TouchesAll[i2] = new CustomTouch();

                    TouchesAll[i2].fingerId = Touches[i2].fingerId;
                    TouchesAll[i2].position = Touches[i2].position;
                    TouchesAll[i2].phase = Touches[i2].phase;
                    TouchesAll[i2].delta = Touches[i2].delta;
                    TouchesAll[i2].time = Touches[i2].time;
                    TouchesAll[i2].TouchesAllMember = true;

                }

            } else
                TouchesAll = new CustomTouch[0];


            foreach (CustomTouch t in Touches)
            {

                int TouchID;

                if (t.fingerId == 999)
                    TouchID = -1;
                else
                    TouchID = t.fingerId;


                ActiveButtons[TouchCount2] = new TouchObject(TouchID, EventSystem.current.IsPointerOverGameObject(TouchID));
                
                TouchCount2++;



                if (t.phase == TouchPhase.Ended && ActiveButtonsLastFrame != null)
                {
                    for (var i2 = 0; i2 < ActiveButtonsLastFrame.Length; i2++)
                        if (ActiveButtonsLastFrame[i2].TouchID == TouchID)
                        {
                            if (ActiveButtonsLastFrame[i2].IsOverObject)
                                RemoveTouch(t);
                            break;
                        }
                }
                else
                    if (EventSystem.current.IsPointerOverGameObject(TouchID))
                        RemoveTouch(t);

            }

            ActiveButtonsLastFrame = ActiveButtons;

        }
        else
        {

            //Check for key up so we can allow for the virtual keyboard to not conflict
            for (var i2 = 0; i2 < Touches.Length; i2++)
                if (Touches[i2].phase == TouchPhase.Began)
                {
                    if ((Keyboard != null && Keyboard.active == true))
                        Keyboard.active = false;
                    if (KeyboardRestrictTouch)
                    {
                        Touches = new CustomTouch[0];
                        KeyboardRestrictTouch = false;
                    }
                    break;
                }

            if (IsFadingOut == true)
                Touches = new CustomTouch[0];

            //Set up the touch states
            SelectedButton = string.Empty;
            //Set the defaults in case the touch ended last touch

            foreach (CustomTouch theTouch in Touches)
            {
                ReleasedTheButton = false;

                //In normal states, and only if the TouchOnMenuButton is not being used
                if (((TouchOnMenuButton < 0) || (TouchOnMenuButton == theTouch.fingerId)))
                {

                    if (TouchOnMenuButton == theTouch.fingerId)
                        RemoveTouch(theTouch);

                    //If this is a brand new touch
                    if ((theTouch.phase == TouchPhase.Began))
                    {

                        //See if the touch in in either array, buttons or scrolls
                        bool IsScroll = false;
                        var TotalCount = 0;
                        GameObject[] TempGameObjects = new GameObject[10];

                        int ScrollSlot;
                        for (ScrollSlot = 0; ScrollSlot < Scrolls.Length; ScrollSlot++)
                            if (Scrolls[ScrollSlot].activeInHierarchy == true && CheckButtonTouch(Scrolls[ScrollSlot].GetComponent<GUITexture>(), ScrollSlot,  theTouch) == true)
                            {
                                TempGameObjects[TotalCount] = Scrolls[ScrollSlot];
                                TotalCount = (TotalCount  +  1);
                                IsScroll = true;
                                break;

                            }


                        for (int i2 = 0; i2 < Buttons.Length; i2++)
                            if (Buttons[i2].activeInHierarchy == true && CheckButtonTouch(Buttons[i2].GetComponent<GUITexture>(), i2,  theTouch) == true)
                            {
                                TempGameObjects[TotalCount] = Buttons[i2];
                                TotalCount = (TotalCount  +  1);
                            }

                        //Set the value and break out of the for loop if something was found
                        if (TotalCount > 0)
                        {
                            GameObject FrontMostObject = null;
                            int i2;
                            for (i2 = 0; i2 < TotalCount; i2++)
                                if (FrontMostObject == null)
                                    FrontMostObject = TempGameObjects[i2];
                                else
                                    if (!(TempGameObjects[i2].transform.position.z <= FrontMostObject.transform.position.z))
                                        FrontMostObject = TempGameObjects[i2];

                            if (IsScroll == true && FrontMostObject == Scrolls[ScrollSlot])
                            {
                                TouchOnMenuButton = theTouch.fingerId;
                                RemoveTouch(theTouch);
                                ActiveScroll = Scrolls[ScrollSlot];
                                ActiveScrollLimit = ScrollsLimitArray[ScrollSlot];
                                CurrentScrollHorizontal = ScrollsDirection[ScrollSlot];
                                Inertia = 0;
                                StopCoroutine("ScrollInertia");
                            }
                            else
                            {
                                TouchOnMenuButton = theTouch.fingerId;
                                RemoveTouch(theTouch);
                                HighlightedButton = FrontMostObject;

                                //Darken the button
                                HighlightedButtonOriginalColor = HighlightedButton.GetComponent<GUITexture>().color;
                                HighlightedButtonOriginalEnabled = HighlightedButton.GetComponent<GUITexture>().enabled;
                                HighlightedButton.GetComponent<GUITexture>().color = new Color(0.25f, 0.25f, 0.25f, HighlightedButton.GetComponent<GUITexture>().color.a);
                                if ((HighlightedButton.name == "EXIT"))
                                {
                                    var col3 = HighlightedButton.GetComponent<GUITexture>().color;
                                    col3.a = (HighlightedButton.GetComponent<GUITexture>().color.a + 0.15f);
                                    HighlightedButton.GetComponent<GUITexture>().color = col3;
                                }
                                HighlightedButton.GetComponent<GUITexture>().enabled = true;

                                //Send a message

                                SendMessage("ButtonWasTouched",HighlightedButton.name,SendMessageOptions.DontRequireReceiver);

                                //Look for text in the button.
                                Transform FoundText = null;
                                if ((FrontMostObject.transform.childCount != 0))
                                {
                                    foreach (Transform newText in FrontMostObject.transform)
                                    {
                                        FoundText = newText;
                                        break;
                                    }
                                }

                                if ((FoundText != null))
                                {
                                    HighlightedText = FoundText.gameObject;
                                    HighlightedTextOriginalColor = FoundText.GetComponent<GUIText>().material.color;
                                    FoundText.GetComponent<GUIText>().material.color = new Color(0.25f, 0.25f, 0.25f, 0.5f);
                                }

                                //Play a sound if there is one
                                if (TapSound != null && MuteSounds == false)
                                {
                                    EffectsSource.clip = TapSound;
                                    EffectsSource.volume = TapVolume;
                                    EffectsSource.Play();
                                }

                            }
                        }

                    }

                    //If this touch is moving and is a scroll bar that is being used
                    else
                        if ((theTouch.phase == TouchPhase.Moved && ActiveScroll != null))
                        {

                            //Move it the correct way
                            if (CurrentScrollHorizontal == true)
                            {
                                var Position = ActiveScroll.transform.localPosition;
                                Position.x = (ActiveScroll.transform.localPosition.x  +  (theTouch.delta.x / Screen.width));
                                ActiveScroll.transform.localPosition = Position;

                                //Add inertia
                                Inertia = (Inertia  +  ((theTouch.delta.x / Settings.DPI) * 3));

                                //Clamp the pos.
                                var Clamped = ActiveScroll.transform.localPosition;
                                Clamped.x = Mathf.Clamp(ActiveScroll.transform.localPosition.x, (ActiveScrollLimit * 960 / Screen.width) * Settings.Scale / 2, 0);
                                ActiveScroll.transform.localPosition = Clamped;
                            }
                            else
                            {
                                var Position = ActiveScroll.transform.localPosition;
                                Position.y = (ActiveScroll.transform.localPosition.y  +  (theTouch.delta.y / Screen.height));
                                ActiveScroll.transform.localPosition = Position;

                                //Add inertia
                                Inertia = (Inertia  +  ((theTouch.delta.y / Settings.DPI) * 3));

                                //Clamp the pos.
                                var Clamped = ActiveScroll.transform.localPosition;
                                Clamped.y = Mathf.Clamp(ActiveScroll.transform.localPosition.y, 0, (ActiveScrollLimit * 640 / Screen.height) * Settings.Scale / 2);
                                ActiveScroll.transform.localPosition = Clamped;
                            }
                        }

                        //If this touch is pressed on a scroll bar, but not yet moving
                        else
                            if ((theTouch.phase == TouchPhase.Stationary && ActiveScroll != null))
                            {
                                Inertia = (Inertia  -  ((Inertia * Time.deltaTime) * 18));
                            }

                    //If this is the on we should be paying attention to
                    if ((theTouch.phase == TouchPhase.Ended))
                    {

                        //See where the finger lifted versus where it started (if started on a button)
                        if ((HighlightedButton != null))
                        {
                            for (var i2 = 0; i2 < Buttons.Length; i2++)
                            {
                                if (Buttons[i2].activeInHierarchy == true && CheckButtonTouch(Buttons[i2].GetComponent<GUITexture>(), i2,  theTouch) == true && HighlightedButton == Buttons[i2])
                                {
                                    StartCoroutine(ButtonPress(HighlightedButton));
                                    break;
                                }
                                else
                                    if (Buttons[i2].activeInHierarchy == true && CheckButtonTouch(Buttons[i2].GetComponent<GUITexture>(), i2,  theTouch) == true)
                                        SendMessage("ButtonWasUntouched",Buttons[i2].name,SendMessageOptions.DontRequireReceiver);
                            }

                        }

                        //If this is a scroll view, do inertia
                        if ((ActiveScroll != null))
                            StartCoroutine("ScrollInertia", ActiveScroll);

                        //Otherwise turn off this button touch
                        if (!(ReleasedTheButton))
                            ReleaseButton();
                    }

                }
            }


            //Repeat previous touch if the user presses A on xbox
            if (ControllerButton(6) == 1 && ChosenButton != null)
            {

                //So buttons after a pop up retain their highlight state
                if (!(IsVR))
                    HighlightButton(ControllerHighestButton());

                StartCoroutine(ButtonPress(ChosenButton));

                if ((ChosenButton.name == "EXIT") || (ChosenButton.GetComponent<GUITexture>().texture.name == ("Back" + Settings.Suffix)))
                    for (var i2 = RecentlyHighlighted.Count - 1; i2 >= 0; i2--)
                        if (RecentlyHighlighted[i2].activeInHierarchy && RecentlyHighlighted[i2].GetComponent<GUITexture>().enabled)
                        {
                            HighlightButton(RecentlyHighlighted[i2]);
                            break;
                        }

            }



            //B works like Esc
            if (ControllerButton(7) == 1)
            {

                var Found = false;
                for (var i2 = 0; i2 < Buttons.Length; i2++)
                    if (Buttons[i2].activeInHierarchy && Buttons[i2].GetComponent<GUITexture>().enabled)
                        if ((Buttons[i2].name == "EXIT"))
                        {
                            HighlightButton((Buttons[i2]));
                            Found = true;
                        }
                        else
                            if ((Buttons[i2].GetComponent<GUITexture>().texture.name == ("Back" + Settings.Suffix)))
                            {
                                var tempchosen = ChosenButton;
                                HighlightButton((Buttons[i2]));
                                if ((ControllerHighestButton() == Buttons[i2]))
                                {
                                    HighlightButton((Buttons[i2]));
                                    Found = true;
                                    break;
                                }

                                HighlightButton((tempchosen));
                            }


                if ((ChosenButton != null))
                    if (Found)
                    {
                        StartCoroutine(ButtonPress(ChosenButton));
                        for (var i2 = RecentlyHighlighted.Count - 1; i2 >= 0; i2--)
                            if (RecentlyHighlighted[i2].activeInHierarchy && RecentlyHighlighted[i2].GetComponent<GUITexture>().enabled)
                            {
                                HighlightButton(RecentlyHighlighted[i2]);
                                break;
                            }

                    }

            }

        }

    }

    //Wait a frame so other scripts can read the button before we delete it.
    public virtual IEnumerator ButtonPress(GameObject TheButton)
    {
        if ((TheButton.activeInHierarchy == false))
        yield break;

        SelectedButton = TheButton.name;




        //The button was tapped
        if (IsTutorial == false || TheButton.name == TutorialAllow || TutorialAllow == string.Empty)
            if ((TheButton.name == "EXIT"))
            {
                TheButton.transform.parent.gameObject.SetActive(false);
                for (var i2 = RecentlyHighlighted.Count - 1; i2 >= 0; i2--)
                    if (RecentlyHighlighted[i2].activeInHierarchy && RecentlyHighlighted[i2].GetComponent<GUITexture>().enabled)
                    {
                        HighlightButton(RecentlyHighlighted[i2]);
                        break;
                    }

                if (IsTutorial && TheButton.name == TutorialAllow)
                    TutorialState++;
                yield return null;
                TheButton.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                if (IsTutorial && TheButton.name == TutorialAllow)
                    TutorialState++;
                ReleasedTheButton = true;

                ReleaseButton();
                SendMessage("ButtonWasPressed", TheButton.name);
            }

    }

    public virtual void HighlightButton(GameObject TheButton)
    {
        ChosenButton = TheButton;
        CurrentY = TheButton.GetComponent<GUITexture>().pixelInset.y;
        CurrentX = TheButton.GetComponent<GUITexture>().pixelInset.x;

        if ((ControllerHighlightedButton != null))
        {
            ControllerHighlightedButton.GetComponent<GUITexture>().color = ControllerHighlightedButtonOriginalColor;
        }

        for (var i2 = 0; i2 < RecentlyHighlighted.Count; i2++)
            if ((RecentlyHighlighted[i2] == ChosenButton))
                RecentlyHighlighted.RemoveAt(i2);

        RecentlyHighlighted.Add(ChosenButton);

        ControllerHighlightedButtonOriginalColor = TheButton.GetComponent<GUITexture>().color;
        TheButton.GetComponent<GUITexture>().color = new Color(1, 1, 1, ChosenButton.GetComponent<GUITexture>().color.a);
        ControllerHighlightedButton = ChosenButton;

    }

    public virtual void Highlight(string Name)
    {

        if (IsController)
            for (var i2 = 0; i2 < Buttons.Length; i2++)
                if (Buttons[i2].activeInHierarchy && Buttons[i2].GetComponent<GUITexture>().enabled && Buttons[i2].name == Name)
                {
                    HighlightButton((Buttons[i2]));
                    HighlightButton(ControllerHighestButton());
                    break;
                }



    }

    public virtual IEnumerator ScrollInertia(GameObject Scroll)
    {

        while (Mathf.Abs(Inertia) > 0.02f)
        {

            if (CurrentScrollHorizontal == true)
            {
                var Position = Scroll.transform.localPosition;
                Position.x = (Scroll.transform.localPosition.x  +  ((Inertia * Time.deltaTime) * 1));
                Scroll.transform.localPosition = Position;

                //Clamp the pos.
                var Clamped = Scroll.transform.localPosition;
                Clamped.x = Mathf.Clamp(Scroll.transform.localPosition.x, (ActiveScrollLimit * 960 / Screen.width) * Settings.Scale / 2, 0);
                Scroll.transform.localPosition = Clamped;

            }
            else
            {
                var Position = Scroll.transform.localPosition;
                Position.y = (Scroll.transform.localPosition.y  +  ((Inertia * Time.deltaTime) * 1));
                Scroll.transform.localPosition = Position;

                //Clamp the pos.
                var Clamped = Scroll.transform.localPosition;
                Clamped.y = Mathf.Clamp(Scroll.transform.localPosition.y, 0, (ActiveScrollLimit * 640 / Screen.height) * Settings.Scale / 2);
                Scroll.transform.localPosition = Clamped;

            }

            Inertia = (Inertia  -  ((Inertia * Time.deltaTime) * 4));
            yield return null;
        }


    }

    public virtual void ReleaseButton()
    {
        TouchOnMenuButton = -1;
        if ((HighlightedButton != null))
        {
            HighlightedButton.GetComponent<GUITexture>().color = HighlightedButtonOriginalColor;
            HighlightedButton.GetComponent<GUITexture>().enabled = HighlightedButtonOriginalEnabled;
            HighlightedButton = null;
        }

        if ((HighlightedText != null))
        {
            HighlightedText.GetComponent<GUIText>().material.color = HighlightedTextOriginalColor;
            HighlightedText = null;
        }

        if ((ActiveScroll != null))
        {
            ActiveScroll = null;
        }

    }

    public virtual bool CheckButtonTouch( GUITexture TargetButton, int ButtonArraySlot,  CustomTouch Touch)
    {

        //If this is VR, a 2D point on the screen will not be very easy to deduce.  Instead we look to see if the target button is lit with the gaze.
        if (IsVR)
            for (var i2 = 0; i2 < GUITextures3D.Length; i2++)
                if (TargetButton == GUITextures[i2])
                    return LitButton == GUITextures3D[i2];

        var Center = new Vector2(Screen.width, Screen.height);

        //Find the button's pixel inset
        GUITexture Target;
        Vector2 TouchArea = ButtonsTouchZones[ButtonArraySlot];

        Target = TargetButton;

        //If the button has a width and height
        if (Target.pixelInset.width > 0 && Target.pixelInset.height > 0)
        {
            Vector2 ClampArea = new Vector2((Target.pixelInset.width / 2) * (1 - TouchArea.x), (Target.pixelInset.height / 2) * (1 - TouchArea.y));
            if (!(Touch.position.x <= Center.x / 2  + Target.pixelInset.x + ClampArea.x) && !(Touch.position.x >= Center.x / 2 + Target.pixelInset.x + Target.pixelInset.width - ClampArea.x) && !(Touch.position.y <= Center.y / 2 + Target.pixelInset.y + ClampArea.y) && !(Touch.position.y >= Center.y / 2 + Target.pixelInset.y + Target.pixelInset.height - ClampArea.y))
                return true;
        }
        //If the button only has a width
        else
            if (Target.pixelInset.height <= 0 && Target.pixelInset.width > 0)
            {

                Vector2 ClampArea = new Vector2((Target.pixelInset.width / 2) * (1 - TouchArea.x), ((-Target.pixelInset.height) / 2) * (1 - TouchArea.y));
                if (!(Touch.position.x <= Center.x / 2 + Target.pixelInset.x + ClampArea.x) && !(Touch.position.x >= Center.x / 2 + Target.pixelInset.x + Target.pixelInset.width - ClampArea.x) && !(Touch.position.y <= Center.y / 2 + Target.pixelInset.y + ClampArea.y + Target.pixelInset.height) && !(Touch.position.y >= Center.y / 2 + Target.pixelInset.y - ClampArea.y))
                    return true;
            }

            //If the button only has a height
            else
                if (Target.pixelInset.height > 0 && Target.pixelInset.width <= 0)
                {
                    Vector2 ClampArea = new Vector2(((-Target.pixelInset.width) / 2) * (1 - TouchArea.x), (Target.pixelInset.height / 2) * (1 - TouchArea.y));
                    if (!(Touch.position.x <= Center.x / 2 + Target.pixelInset.x + ClampArea.x + Target.pixelInset.width) && !(Touch.position.x >= Center.x / 2 + Target.pixelInset.x - ClampArea.x) && !(Touch.position.y <= Center.y / 2 + Target.pixelInset.y + ClampArea.y) && !(Touch.position.y >= Center.y / 2 + Target.pixelInset.y + Target.pixelInset.height - ClampArea.y))
                        return true;
                }

                //If the button has neither
                else
                {
                    Vector2 ClampArea = new Vector2(((-Target.pixelInset.width) / 2) * (1 - TouchArea.x), ((-Target.pixelInset.height) / 2) * (1 - TouchArea.y));
                    if (!(Touch.position.x <= Center.x / 2 + Target.pixelInset.x + ClampArea.x + Target.pixelInset.width) && !(Touch.position.x >= Center.x / 2 + Target.pixelInset.x - ClampArea.x) && !(Touch.position.y <= Center.y / 2 + Target.pixelInset.y + ClampArea.y + Target.pixelInset.height) && !(Touch.position.y >= Center.y / 2 + Target.pixelInset.y - ClampArea.y))
                        return true;
                }

        return false;
    }

    public virtual void ButtonWasPressedBroadcast( string Name)
    {
        SelectedButton = Name;


        //Play a sound if there is one
        if (TapSound != null && MuteSounds == false)
        {
            EffectsSource.clip = TapSound;
            EffectsSource.volume = TapVolume;
            EffectsSource.Play();
        }

        SendMessage("ButtonWasPressed", Name,SendMessageOptions.DontRequireReceiver);
    }

    public virtual void InputFieldChangedBroadcast( string Name)
    {
        SendMessage("InputFieldChanged", Name,SendMessageOptions.DontRequireReceiver);
    }

    public virtual void SliderChangedBroadcast( string Name,  float Value)
    {
        SliderChangedValue = Value;
        SendMessage("SliderChanged", Name,SendMessageOptions.DontRequireReceiver);
    }

    public virtual void ButtonWasPressed( string Name)
    {

        if ((Name.StartsWith("Popup")))
        PopupWasPressed(Name);
        else
            if ((CustomKeyboard != null && (Name.StartsWith("Keyboard"))))
            KeyboardWasPressed(Name);
            else
                if ((Name.StartsWith("MORE")))
                MoreWasPressed(Name);
                else
                    if ((Name.StartsWith("Leaderboards")))
                    LeaderboardsWasPressed(Name);
                    else
                        if ((Name.StartsWith("Login")))
                        LoginWasPressed(Name);
                        else
                            if ((Name.StartsWith("Friend")))
                            FriendsWasPressed(Name);
                            else
                                if ((Name.StartsWith("GameOver")))
                                RematchWasPressed(Name);
                                else
                                    if (AndroidStorefront() == AndroidStorefronts.Google && (Name.StartsWith("GoogleGameServices")))
                                    GoogleGameServicesWasPressed(Name);

    }

    public virtual IEnumerator CheckController()
    {
        //Repeat previous touch if the user presses A on xbox
        if (ControllerButton(4) == 1 || ControllerButton(5) == 1)
        {
            HighlightButton(ControllerHighestButton());
            StartCoroutine(ButtonPress(ChosenButton));
        }

        //Navigate menu
        if (ControllerAxis(0) < -0.4f || ControllerAxis(0) > 0.4f || ControllerAxis(1) < -0.4f || ControllerAxis(1) > 0.4f || ControllerAxis(2) < -0.4f || ControllerAxis(2) > 0.4f)
            HighlightButton(ControllerHighestButton());

        yield return null;
    }

    public virtual GameObject ControllerHighestButton()
    {

        if ((ChosenButton != null))
        {
            GameObject HighestButton = ChosenButton;
            for (var i2 = 0; i2 < Buttons.Length; i2++)
                if (Buttons[i2].activeInHierarchy && Buttons[i2].GetComponent<GUITexture>().enabled)
                    if (!(Buttons[i2].transform.position.z <= HighestButton.transform.position.z))
                        if (Buttons[i2].GetComponent<GUITexture>().HitTest(new Vector3(ChosenButton.GetComponent<GUITexture>().pixelInset.x + ChosenButton.GetComponent<GUITexture>().pixelInset.width / 2 + Screen.width / 2, ChosenButton.GetComponent<GUITexture>().pixelInset.y + ChosenButton.GetComponent<GUITexture>().pixelInset.height / 2 + Screen.height / 2, 0)))
                            HighestButton = Buttons[i2];
            return HighestButton;
        }
        else
            return null;
    }

    public static int ControllerButton(int Choice)
    {
        string Button = null;
        if (IsController == false)
            return 3;
        else
            if (Choice == 4 || Choice == 5)
                if (!(ControllerAxis(4) <= 0.4f))
                {
                    if (Menu.TriggerRightReleased)
                    {
                        Menu.TriggerRightReleased = false;
                        return 1;
                    }
                    else
                        return 0;
                }
                else
                    return 3;
            else
            {

                //This changes according to the device
                if (Choice == 6)
                    Button = "Button 0";

                if (Choice == 7)
                    Button = "Button 1";

                if (Input.GetButtonUp(Button))
                    return 2;
                else
                    if (Input.GetButton(Button))
                    {
                        if (Input.GetButtonDown(Button))
                            return 1;
                        else
                            return 0;
                    }
                    else
                        return 3;
            }

    }

    public static float ControllerAxis(int Choice)
    {

        if (IsController == false)
            return 0;
        else
            if (Choice == 5)
                return Input.GetAxis("10th Axis");
            else
                if (Choice == 4)
                    return Input.GetAxis("9th Axis");
                else
                    if (Choice == 0)
                        return Input.GetAxis("X Axis");
                    else
                        if (Choice == 1)
                            return Input.GetAxis("Y Axis");
                        else
                            if (Choice == 2)
                                return Input.GetAxis("4th Axis");
                            else
                                if (Choice == 3)
                                    return Input.GetAxis("5th Axis");

        return 0;
    }
    //Set by the scene
    public GameObject[] Buttons = new GameObject[0];
    public Vector2[] ButtonsTouchZones = new Vector2[0];
    public GameObject[] Scrolls = new GameObject[0];
    public float[] ScrollsLimitArray = new float[0];
    public bool[] ScrollsDirection = new bool[0];
    public AudioClip TapSound;
    public float TapVolume = 1;
    public bool IsTutorial;
    public string TutorialAllow = string.Empty;
    public bool IsPublishingProject;
    public bool PublishingCaptureBackButton;
    public GameObject CustomKeyboard;
    public static bool IsVR;

    //Touch state
    public CustomTouch[] Touches = new CustomTouch[0];
    public CustomTouch[] TouchesAll = new CustomTouch[0];
    public int TouchCountLastFrame;
    public TouchObject[] ActiveButtonsLastFrame;
    public int TouchOnMenuButton = -1;
    public bool MouseTouched;
    public Vector2 MousePositionLastFrame;
    public bool ReleasedTheButton;
    public GameObject HighlightedButton;
    public Color HighlightedButtonOriginalColor;
    public bool HighlightedButtonOriginalEnabled;
    public GameObject HighlightedText;
    public Color HighlightedTextOriginalColor;
    public GameObject ActiveScroll;
    public float ActiveScrollLimit;
    public bool CurrentScrollHorizontal;
    public float Inertia;
    public List<GameObject> RecentlyHighlighted = new List<GameObject>();
    public TouchScreenKeyboard Keyboard;
    public bool KeyboardRestrictTouch;
    public bool IsFadingOut;
    public bool MuteSounds;
    public AudioSource EffectsSource;
    public float SliderChangedValue;
    public static string SelectedButton = string.Empty;
    public static int TutorialState;

    //Gamepad state
    public static bool IsController;
    public GameObject ChosenButton;
    public float CurrentX;
    public float CurrentY;
    public bool ShiftedX;
    public bool ShiftedY;
    public bool TriggerLeftReleased;
    public bool TriggerRightReleased;
    public GameObject ControllerHighlightedButton;
    public Color ControllerHighlightedButtonOriginalColor;

    //Take a touch that the menus used out of the touches the game reads
    public virtual void RemoveTouch(CustomTouch Touch)
    {
        List<CustomTouch> Kept = new List<CustomTouch>(Touches);
        Kept.Remove(Touch);
        Touches = Kept.ToArray();
    }
    //The on-screen keyboard types the player's name
    public virtual void KeyboardWasPressed(string Name)
    {
        string Key = Name.Substring("Keyboard".Length);
        if (Key == "Delete")
        {
            if (PlayerName.Length > 0)
                PlayerName = PlayerName.Substring(0, PlayerName.Length - 1);
        }
        else
            if (Key == "Done")
                CustomKeyboard.SetActive(false);
            else
                PlayerName = PlayerName + Key;
    }

    public virtual void LoginWasPressed(string Name)
    {
        Social.localUser.Authenticate(LoginDone);
    }

    public virtual void LoginDone(bool Success)
    {
        if (!Success)
            Popup(Loc.L("Error"), Loc.L("LoginFailed"));
        else
            if (PlayerName == string.Empty)
                PlayerName = Social.localUser.userName;
    }

    public virtual void GoogleGameServicesWasPressed(string Name)
    {
        if (Name == "GoogleGameServicesLeaderboards")
            Social.ShowLeaderboardUI();
        else
            if (Name == "GoogleGameServicesAchievements")
                Social.ShowAchievementsUI();
            else
                LoginWasPressed(Name);
    }

    //A match against a friend: that opponent's recorded match from the server
    public virtual void FriendsWasPressed(string Name)
    {
        IsFriendMatch = true;
        OpponentDatabaseID = int.Parse(Name.Substring("Friend".Length));
        StartCoroutine(FriendMatch());
    }

    public virtual IEnumerator FriendMatch()
    {
        WWWForm Form = new WWWForm();
        Form.AddField("SystemName", App.MultiplayerName);
        Form.AddField("DeviceID", Settings.DeviceID);
        Form.AddField("GameMode", NextMode.ToString());
        Form.AddField("OpponentDatabaseID", OpponentDatabaseID);
        Form.AddField("Advantage", Advantage);
        Form.AddField("Level", Level().ToString());
        Form.AddField("Wins", Saver.GetInt("totalWins"));
        Form.AddField("Losses", Saver.GetInt("totalLosses"));
        LoadingExit(Loc.L("Finding match"));
        WWW Request = new WWW("http://games.example/System/" + App.SystemName + "/GameRetrieve.php", Form);
        yield return Request;
        Hid("Loading");
        if (string.IsNullOrEmpty(Request.error) && Request.text != string.Empty)
            StartMatch(System.Text.RegularExpressions.Regex.Split(Request.text, ",,,,,,,,")[0]);
        else
            Popup(Loc.L("MatchmakingFailed"), Loc.L("TryLater"));
    }
}
