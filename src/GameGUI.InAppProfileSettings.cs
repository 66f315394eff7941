/*
 * Draws four immediate-mode GUI screens of the partial GameGUI class: an item offer popup, a
 * request popup, a scrollable profile of player statistics and a settings popup. Each method
 * redraws everything on every call and handles clicks inline, since GUI.Button returns true in the
 * pass where it is clicked. All four share the ClearText style and rewrite its font, size, colour
 * and alignment before drawing, so whatever they leave set carries into later draws. Navigation
 * works by assigning menuPosition or clearing flags such as In_AppSet and tracePos. Profile values
 * come from _gameData lists and PlayerPrefs, settings write PlayerPrefs keys back, and every click
 * plays a clip from buttonSound through ButtonSound.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using PlayerIOClient;
public partial class GameGUI : MonoBehaviour {


    /// <summary>
    /// Draws the offer for the item chosen by InAppView, which indexes the parallel arrays
    /// _In_itemTexture, _In_itemFirstPos, _In_itemSecondPos and _In_itemCost, so each must hold at
    /// least InAppView + 1 entries.
    /// </summary>
    void In_AppGUI() {

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.7f);
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);

        float Box_X = 0;
        float Box_Y = 0;
        // Box_X is the horizontal origin that every popup element is offset from; Box_Y is used
        // only as the horizontal position of the close button further down.
        Box_X = 680;
        Box_Y = 1200;


        GUI.Box(new Rect(Box_X, 115, 550, 860), string.Empty, _in_app_bg);
        GUI.DrawTexture(new Rect(Box_X + 53, 170, 440, 760), _In_itemTexture[InAppView]);

        // The _white box is drawn over the item texture, one pixel higher, so it overlays the
        // image.
        GUI.Box(new Rect(Box_X + 53, 169, 440, 760), string.Empty, _white);

        GUI.DrawTexture(new Rect(Box_X + 278, 148f, 158 * _correct, 138 * _correct), ActionNew);


        // The upper part of the item image is an invisible button, with an empty label in the
        // ClearText style, that leaves the popup and opens the workshop on the bike carousel.
        if (GUI.Button(new Rect(Box_X + 53, 169, 440, 420), string.Empty, ClearText)) {
            
			menuPosition = "Workshop";

            In_AppSet = false;

            _GlobalItemPos = 0;
            // Carousel offsets are 780 minus 750 per slot. For example, _In_itemFirstPos 2 gives
            // 780 - 1500 = -720, but when the stored FirstBike string is "Buy" the slot is taken
            // one lower, giving 780 - 750 = 30. koef and CaruFinish always receive the same value
            // here.
            if (PlayerPrefs.GetString("FirstBike") == "Buy") {
                koef = 780 - (_In_itemFirstPos[InAppView] - 1) * 750;
                CaruFinish = 780 - ((_In_itemFirstPos[InAppView] - 1) * 750);
            } else {
                koef = 780 - _In_itemFirstPos[InAppView] * 750;
                CaruFinish = 780 - (_In_itemFirstPos[InAppView] * 750);
            }
            SetArrayGameData("Bike");
            ButtonSound.clip = buttonSound[0];
            ButtonSound.enabled = true;
            ButtonSound.Play();

        }



        // The lower part of the image opens the workshop on the "Detal" data at _In_itemSecondPos,
        // with no FirstBike shift; for example, slot 1 gives 780 - 750 = 30.
        if (GUI.Button(new Rect(Box_X + 53, 590, 440, 250), string.Empty, ClearText)) {

			menuPosition = "Workshop";
            In_AppSet = false;

            _GlobalItemPos = 0;

            koef = 780 - _In_itemSecondPos[InAppView] * 750;
            CaruFinish = 780 - ((_In_itemSecondPos[InAppView]) * 750);
            SetArrayGameData("Detal");


            ButtonSound.clip = buttonSound[0];
            ButtonSound.enabled = true;
            ButtonSound.Play();

        }
        // The label joins HelpButtonText[5], a colon, the item cost and a currency suffix; a click
        // plays the press sound.
        if (GUI.Button(new Rect(Box_X + 100, 845, 227 * _correct, 56 * _correct), string.Empty + HelpButtonText[5] + ":" + _In_itemCost[InAppView] + " руб", ActionButton)) {

            ButtonSound.clip = buttonSound[0];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }


        GUI.DrawTexture(new Rect(Box_X+ 350, 152, 74, 67), _clock);


        // Closing clears only In_AppSet and leaves menuPosition unchanged, so whatever screen lies
        // beneath stays current; it plays clip 2 rather than clip 0.
        if (GUI.Button(new Rect(Box_Y - 45, 35, 100 * _correct, 100 * _correct), string.Empty, Close)) {
            In_AppSet = false;

            ButtonSound.clip = buttonSound[2];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }

        // GUIStyle is a reference type, so these ClearText changes stay in effect for every later
        // draw that uses the style, including the next frames.
        ClearText.fontSize = 28;
        ClearText.fontStyle = FontStyle.Bold;
        ClearText.alignment = TextAnchor.MiddleCenter;
        // The time string is built from the raw hour, minute and second with no zero padding, so
        // 9:05:07 shows as 9:5:7.
        GUI.Box(new Rect(840, -640, 150, 150), string.Empty + System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second, ClearText);

    }

    /// <summary>
    /// Draws a request popup over a centred background; the close, cancel and send buttons all
    /// return to MainMenu and differ only in the sound clip they play (2, 1 and 0).
    /// </summary>
    void InvateGUI()
    {
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.7f);
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);


        ClearText.alignment = TextAnchor.MiddleCenter;
        ClearText.font = BolthFont;
        ClearText.fontSize = 40;

        // Centring assumes a 1920 by 1080 layout. For example, with _correct at 1 the background
        // starts at x 960 - 512 = 448 and y 540 - 288.5 = 251.5.
        GUI.DrawTexture(new Rect(960 - 1024 * _correct / 2, 540 - 577 * _correct/2, 1024 * _correct, 577 * _correct), InvateBg);

        GUI.Box(new Rect(285, 110, 1350, 150), "ЗАПРОСЫ ПРИЛОЖЕНИЙ", ClearText);

        // The body text uses Color_Two, and the colour is set back to Color_One afterwards so the
        // buttons and later screens draw in the default colour.
        ClearText.normal.textColor = Color_Two;
        ClearText.alignment = TextAnchor.UpperLeft;
        ClearText.fontSize = 30;
        GUI.Box(new Rect(270, 250, 1350, 577), "Мне надоела проблема что я не могу нормально поиграть на моем телефоне!", ClearText);

        ClearText.alignment = TextAnchor.MiddleCenter;
        ClearText.normal.textColor = Color_One;

        if (GUI.Button(new Rect(1608, 65, 100 * _correct, 100 * _correct), string.Empty, Close))
        {
            menuPosition = "MainMenu";

            ButtonSound.clip = buttonSound[2];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }

        ClearText.fontSize = 40;

        if (GUI.Button(new Rect(170, 875, 400, 50), "ОТМЕНА", ClearText))
        {
            menuPosition = "MainMenu";

            ButtonSound.clip = buttonSound[1];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }

        if (GUI.Button(new Rect(1300, 875, 400, 50), "ОТПРАВИТЬ", ClearText))
        {
            menuPosition = "MainMenu";

            ButtonSound.clip = buttonSound[0];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }
    }

	/// <summary>
	/// Scrolls the profile by dragging with momentum, then draws the statistics rows and the
	/// tournament rows, all shifted by offsetProfileY, with the top bar and back button drawn last.
	/// </summary>
	void ProfileGUI() {



        // While the primary button is held, the content follows the pointer; after release the
        // last velocity carries on and decays.
        if (Input.GetMouseButton(0))
        {
            // lastY is -1 after a release, so the first pressed frame only records the position.
            // This keeps a stale coordinate from causing a jump.
            if (lastY >= 0)
            {
                // lastMove is a smoothed per-frame velocity that keeps 90% of the old value and
                // takes 10% of the new delta. For example, moving the pointer from y 400 up to 420
                // gives a delta of -20, so lastMove goes from 0 to -2 and the offset drops by 20,
                // which moves the content up with the pointer.
                lastMove = (lastMove * 9 + lastY - Input.mousePosition.y)/10;
                offsetProfileY = offsetProfileY + (lastY-Input.mousePosition.y);

            }
            lastY = Input.mousePosition.y;
            print(lastMove);
        }
        else
        {
            // Momentum decays to 98% each frame, so -10 becomes -9.8 and then -9.604, and the
            // content keeps gliding for a while after release.
            lastMove *= 0.98f;
            offsetProfileY += lastMove;
            print(lastMove);
            lastY = -1;
        }
        // The offset is kept between -1500 and -offsetGUI. The upper bound is checked first, so if
        // -offsetGUI is below -1500 the value ends at -offsetGUI.
        if (offsetProfileY > -offsetGUI)
        {
            offsetProfileY = -offsetGUI;
        }
        else if (offsetProfileY < -1500)
        {
            offsetProfileY = -1500;
        }



        ClearText.alignment = TextAnchor.UpperCenter;
        ClearText.font = BlackFont;
        ClearText.fontSize = (int)(35 * _correct);

        ClearText.normal.textColor = Color_Four;
        // Each heading is drawn twice, first in Color_Four four pixels lower and then in Color_One
        // on top, which gives a drop shadow. The same pattern is used at 170, 675 and 1125.
        GUI.Box(new Rect(0, offsetProfileY + 174, 1920, 150), string.Empty + ProfileLang[4], ClearText);
        ClearText.normal.textColor = Color_One;
        GUI.Box(new Rect(0, offsetProfileY + 170, 1920, 150), string.Empty + ProfileLang[4], ClearText);

        ClearText.normal.textColor = Color_Four;
        GUI.Box(new Rect(0, offsetProfileY + 674+5, 1920, 150), string.Empty + ProfileLang[0], ClearText);
        ClearText.normal.textColor = Color_One;
        GUI.Box(new Rect(0, offsetProfileY + 670+5, 1920, 150), string.Empty + ProfileLang[0], ClearText);

        ClearText.normal.textColor = Color_Four;
        GUI.Box(new Rect(0, offsetProfileY + 1124+5, 1920, 150), string.Empty + ProfileLang[11], ClearText);
        ClearText.normal.textColor = Color_One;
        GUI.Box(new Rect(0, offsetProfileY + 1120+5, 1920, 150), string.Empty + ProfileLang[11], ClearText);



        ClearText.alignment = TextAnchor.UpperLeft;
        ClearText.font = BlackFont;
        ClearText.fontSize = (int)(35 * _correct);


        ClearText.normal.textColor = Color_One;
        ClearText.fontSize = (int)(26 * _correct);

        // Row backgrounds are stacked 100-pixel tiles (top, middle, bottom): four rows on the
        // left, three on the right and three in the medal block below.
        GUI.DrawTexture(new Rect(50, offsetProfileY + 250, 874, 100), topProfileBg);
        GUI.DrawTexture(new Rect(50, offsetProfileY + 350, 874, 100), middleProfileBg);
        GUI.DrawTexture(new Rect(50, offsetProfileY + 450, 874, 100), middleProfileBg);
        GUI.DrawTexture(new Rect(50, offsetProfileY + 550, 874, 100), bottomProfileBg);


        GUI.DrawTexture(new Rect(1000, offsetProfileY + 250, 874, 100), topProfileBg);
        GUI.DrawTexture(new Rect(1000, offsetProfileY + 350, 874, 100), middleProfileBg);
        GUI.DrawTexture(new Rect(1000, offsetProfileY + 450, 874, 100), bottomProfileBg);


        GUI.DrawTexture(new Rect(50, offsetProfileY + 780, 874, 100), topProfileBg);
        GUI.DrawTexture(new Rect(50, offsetProfileY + 880, 874, 100), middleProfileBg);
        GUI.DrawTexture(new Rect(50, offsetProfileY + 980, 874, 100), bottomProfileBg);

        GUI.Box(new Rect(70, offsetProfileY + (790) + 15, 1350, 150), string.Empty + ProfileLang[1], ClearText);

        int goldTournaments = 0;

        // Counts the true entries of BonuseTourThird and shows them over the number of tournaments
        // in _gameData.
        for (int i = 0; i < BonuseTourThird.Length; i++)
        {
            if (BonuseTourThird[i])
            {
                goldTournaments++;
            }
        }
        ClearText.alignment = TextAnchor.UpperCenter;
        GUI.Box(new Rect(645, offsetProfileY + (790) + 15, 300, 150), goldTournaments + "/" + _gameData._TurnamentData.Count, ClearText);

        ClearText.alignment = TextAnchor.UpperLeft;

        int countComandComplited = 0; 
        // A track counts as completed only when its _itemLevelPosition equals 1; countComandAll is
        // the total number of tracks across all tournaments.
        for (int i = 0; i < _gameData._TurnamentData.Count; i++)
        {
            for (int j = 0; j < _gameData._TurnamentData[i].Tracks.Length; j++)
            {
                if (_gameData._TurnamentData[i].Tracks[j]._itemLevelPosition == 1)
                {
                    countComandComplited++;
                }
            }
        }
        int countComandAll = 0;
        for (int i = 0; i < _gameData._TurnamentData.Count; i++)
        {
            for (int j = 0; j < _gameData._TurnamentData[i].Tracks.Length; j++)
            {
                countComandAll++;
            }
        }




        GUI.Box(new Rect(70, offsetProfileY + (790 + 100) + 15, 1350, 150), string.Empty + ProfileLang[2], ClearText);
        ClearText.alignment = TextAnchor.UpperCenter;
        GUI.Box(new Rect(645, offsetProfileY + (790 + 100) + 15, 300, 150), countComandComplited + "/"+ countComandAll, ClearText);
        ClearText.alignment = TextAnchor.UpperLeft;


        GUI.Box(new Rect(70, offsetProfileY + 990 + 15, 1350, 150), string.Empty + ProfileLang[3], ClearText);
        ClearText.alignment = TextAnchor.UpperCenter;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh profile shows 0 here and for
        // the other stored counters.
        GUI.Box(new Rect(645, offsetProfileY + 990 + 15, 300, 150), PlayerPrefs.GetInt("MyFullMedal").ToString(), ClearText);
        ClearText.alignment = TextAnchor.UpperLeft;


        GUI.Box(new Rect(70, offsetProfileY + 260 + 15, 1350, 150), string.Empty + ProfileLang[5], ClearText);
        ClearText.alignment = TextAnchor.UpperCenter;
        GUI.Box(new Rect(645, offsetProfileY + 260 + 15, 300, 150), GameData.MyGold.ToString(), ClearText);
        ClearText.alignment = TextAnchor.UpperLeft;



        GUI.Box(new Rect(70, offsetProfileY + 360 + 15, 1350, 150), string.Empty + ProfileLang[12], ClearText);
        ClearText.alignment = TextAnchor.UpperCenter;
        GUI.Box(new Rect(645, offsetProfileY + 360 + 15, 300, 150), GameData.MyBrilliant.ToString(), ClearText);
        ClearText.alignment = TextAnchor.UpperLeft;


        GUI.Box(new Rect(1020, offsetProfileY + (260) + 15, 1350, 150), string.Empty + ProfileLang[9], ClearText);
        ClearText.alignment = TextAnchor.UpperCenter;
        GUI.Box(new Rect(1595, offsetProfileY + (260) + 15, 300, 150), PlayerPrefs.GetInt("DeadCount").ToString(), ClearText);
        ClearText.alignment = TextAnchor.UpperLeft;

        GUI.Box(new Rect(1020, offsetProfileY + (460) + 15, 1350, 150), string.Empty + ProfileLang[10], ClearText);
        ClearText.alignment = TextAnchor.UpperCenter;
        GUI.Box(new Rect(1595, offsetProfileY + (460) + 15, 300, 150), PlayerPrefs.GetInt("Rot").ToString(), ClearText);
        ClearText.alignment = TextAnchor.UpperLeft;

        GUI.Box(new Rect(1020, offsetProfileY + (360) + 15, 1350, 150), string.Empty + ProfileLang[6], ClearText);
        ClearText.alignment = TextAnchor.UpperCenter;
        // This value box sits 25 pixels higher than the others (-10 instead of +15), and its text
        // comes from TimeFormat applied to the stored GameTime float.
        GUI.Box(new Rect(1595, offsetProfileY + (360) - 10, 300, 150), TimeFormat(PlayerPrefs.GetFloat("GameTime")).ToString(), ClearText);
        ClearText.alignment = TextAnchor.UpperLeft;

        GUI.Box(new Rect(70, offsetProfileY + (460) + 15, 1350, 150), string.Empty + ProfileLang[8], ClearText);

        int bikesBought = 0;
        int bikesHidden = 0;
        // A bike counts as bought only if it is not hidden, and hidden bikes are removed from the
        // total. For example, 10 bikes with 2 hidden and 3 visible bought ones show "3/8", and a
        // hidden bought bike counts in neither number.
        for (int i = 0; i < _gameData._BikeData.Count; i++)
        {
            if (_gameData._BikeData[i]._itemBought && !_gameData._BikeData[i]._itemHide)
            {
                bikesBought++;
            }  
            if(_gameData._BikeData[i]._itemHide)
            {
                bikesHidden++;
            }
        }

        ClearText.alignment = TextAnchor.UpperCenter;
        GUI.Box(new Rect(645, offsetProfileY + (460) + 15, 300, 150), bikesBought + "/" + (_gameData._BikeData.Count - bikesHidden), ClearText);
        ClearText.alignment = TextAnchor.UpperLeft;

        GUI.Box(new Rect(70, offsetProfileY + (560) + 15, 1350, 150), string.Empty + ProfileLang[7], ClearText);
        int wheelsBought = 0;
        // Wheels have no hidden filter; every bought wheel counts and the total is the full list.
        for (int i = 0; i < _gameData._WheelData.Count; i++)
        {
            if (_gameData._WheelData[i]._itemBought)
            {
                wheelsBought++;
            }
        }
        ClearText.alignment = TextAnchor.UpperCenter;
        GUI.Box(new Rect(645, offsetProfileY + (560) + 15, 300, 150), wheelsBought + "/" + _gameData._WheelData.Count, ClearText);
        ClearText.alignment = TextAnchor.UpperLeft;



        // Lays out one row per tournament, with its name and the total time for the tournament.
        for (int i = 0; i < _gameData._TurnamentData.Count; i++)
        {
            string tourTimeText = string.Empty;
            // A time is shown only for opened tournaments in which every track has a nonzero
            // _itemPositionTime, and it is the sum of those times. Track times of 30, 45 and 0
            // leave the cell empty, while 30, 45 and 60 show TimeFormatProfile(135).
            if (_gameData._TurnamentData[i]._itemOpened) {

                float _itemLevelTime;
                _itemLevelTime = 0;

                bool allTracksTimed;

                allTracksTimed = true;

                for (int j = 0; j < _gameData._TurnamentData[i].Tracks.Length; j++)
                {
                    _itemLevelTime += _gameData._TurnamentData[i].Tracks[j]._itemPositionTime;
                    if (_gameData._TurnamentData[i].Tracks[j]._itemPositionTime == 0)
                    {
                        allTracksTimed = false;
                    }
                }
                if (allTracksTimed)
                {
                    tourTimeText = TimeFormatProfile(_itemLevelTime);
                }
            }


            // Rows up to split go in the left column and the rest go in the right column, each
            // restarting at 0. For example, 6 tournaments give split 2, so rows 0 to 2 are on the
            // left and rows 3 to 5 are on the right at offsets 0, 100 and 200. With 7 tournaments
            // the right column gets four rows.
            int split = (_gameData._TurnamentData.Count / 2) - 1;
            int positionY = (i <= split) ? (100 * i) : (100 * (i - split - 1));

            if (i <= split)
            {
                // i == 0 is tested before i == split, so when split is 0 the single left row gets
                // the top tile. With one tournament, split is -1 and that row goes to the right
                // column.
                if (i == 0)
                {
                    GUI.DrawTexture(new Rect(50, offsetProfileY + 1230 + (positionY), 874, 100), topProfileBg);
                }
                else if (i == split)
                {
                    GUI.DrawTexture(new Rect(50, offsetProfileY + 1230 + (positionY), 874, 100), bottomProfileBg);
                }
                else
                {
                    GUI.DrawTexture(new Rect(50, offsetProfileY + 1230 + (positionY), 874, 100), middleProfileBg);
                }
                // The name comes from _itemNameRu when the system language reports Russian, and
                // from _itemNameEn for every other language.
                if (Application.systemLanguage.ToString() == "Russian")
                {
                    GUI.Box(new Rect(70, offsetProfileY + (1230 + (positionY)) + 15, 1350, 150), string.Empty + _gameData._TurnamentData[i]._itemNameRu, ClearText);
                }
                else
                {
                    GUI.Box(new Rect(70, offsetProfileY + (1230 + (positionY)) + 15, 1350, 150), string.Empty + _gameData._TurnamentData[i]._itemNameEn, ClearText);
                }
                ClearText.alignment = TextAnchor.MiddleCenter;
                GUI.Box(new Rect(645, offsetProfileY + (1230 + (positionY)) + 15, 300, 70), tourTimeText, ClearText);
                ClearText.alignment = TextAnchor.UpperLeft;
            }
            else
            {
                if (i == split+1)
                {
                    GUI.DrawTexture(new Rect(1000, offsetProfileY + 1230 + (positionY), 874, 100), topProfileBg);
                }
                else if (i == (_gameData._TurnamentData.Count-1))
                {
                    GUI.DrawTexture(new Rect(1000, offsetProfileY + 1230 + (positionY), 874, 100), bottomProfileBg);
                }
                else
                {
                    GUI.DrawTexture(new Rect(1000, offsetProfileY + 1230 + (positionY), 874, 100), middleProfileBg);
                }
                if (Application.systemLanguage.ToString() == "Russian")
                {
                    GUI.Box(new Rect(1020, offsetProfileY + (1230 + (positionY)) + 15, 1350, 150), string.Empty + _gameData._TurnamentData[i]._itemNameRu, ClearText);
                }
                else
                {
                    GUI.Box(new Rect(1020, offsetProfileY + (1230 + (positionY)) + 15, 1350, 150), string.Empty + _gameData._TurnamentData[i]._itemNameEn, ClearText);
                }
                ClearText.alignment = TextAnchor.MiddleCenter;
                GUI.Box(new Rect(1595, offsetProfileY + (1230 + (positionY)) + 15, 300, 70), tourTimeText, ClearText);
                ClearText.alignment = TextAnchor.UpperLeft;
            }
               

        }


        // The top bar is drawn after the scrolled content, so it paints over any rows that scroll
        // beneath it.
        TopBarGUI();

        // When tracePos is false, the back button returns to MainMenu. Otherwise it stays on this
        // screen, resets the carousel offsets and clears tracePos, so the next press goes to the
        // menu.
        if (tracePos == false)
        {
            GUI.Box(OnTop(new Rect(10 * _correct, 0, 163 * _correct, 55 * _correct)), string.Empty, BackButton);
            if (GUI.Button(OnTop(new Rect(0, 0, 250 * _correct, 100 * _correct)), string.Empty, new GUIStyle()))
            {
                menuPosition = "MainMenu";

                ButtonSound.clip = buttonSound[0];
                ButtonSound.enabled = true;
                ButtonSound.Play();
            }
        }
        else if (tracePos)
        {
            GUI.Box(OnTop(new Rect(10 * _correct, 0, 163 * _correct, 55 * _correct)), string.Empty, BackButton);
            if (GUI.Button(OnTop(new Rect(0, 0, 250 * _correct, 100 * _correct)), string.Empty, new GUIStyle()))
            {
                _GlobalItemPos = 0;
                // These fixed values differ: koef is -720, which matches 780 - 2 * 750, while
                // CaruFinish is 780.
                koef = -720;
                CaruFinish = 780;

                tracePos = false;

                ButtonSound.clip = buttonSound[0];
                ButtonSound.enabled = true;
                ButtonSound.Play();
            }
        }
	}

    /// <summary>
    /// Draws the settings popup with the Music and Sound toggles, two link buttons, a choice
    /// between two control styles and a back button.
    /// </summary>
    public void SettingsGUI() {

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.7f);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);

        ClearText.normal.textColor = Color_Three;

        ClearText.font = BolthFont;
        ClearText.fontSize = 40;
        ClearText.alignment = TextAnchor.UpperLeft;

        GUI.Box(new Rect(260, 164, 1400, 790), string.Empty, PopupBg);

        GUI.Box(new Rect(320, 260, 300, 50), string.Empty + HelpText[10], ClearText);
        GUI.Box(new Rect(320, 360, 300, 50), string.Empty + HelpText[11], ClearText);



        // A stored 0, which is also what a missing key reads as, shows the off sprite. A click
        // writes the opposite value and mirrors it into MusicSet.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GUI.Box(new Rect(550, 246, 100 * _correct, 40 * _correct), string.Empty, SettingBtnOff);
            // The clickable area is larger than the sprite, at 160 by 72 scaled units against 100
            // by 40, and starts 30 units to the left and 20 units above it.
            if (GUI.Button(new Rect(550 - 30 * _correct, 246 - 20 * _correct, 160 * _correct, 72 * _correct), string.Empty, new GUIStyle()))
            {
                MusicSet = true;
                PlayerPrefs.SetInt("Music", 1);
                print(PlayerPrefs.GetInt("Music"));

                ButtonSound.clip = buttonSound[0];
                ButtonSound.enabled = true;
                ButtonSound.Play();
            }
        }
        else {

            GUI.Box(new Rect(550, 246, 100 * _correct, 40 * _correct), string.Empty, SettingBtnOn);
            if (GUI.Button(new Rect(550 - 30 * _correct, 246 - 20 * _correct, 160 * _correct, 72 * _correct), string.Empty, new GUIStyle()))
            {
                MusicSet = false;
                PlayerPrefs.SetInt("Music", 0);
                print(PlayerPrefs.GetInt("Music"));

                ButtonSound.clip = buttonSound[0];
                ButtonSound.enabled = true;
                ButtonSound.Play();
            }
        }


        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GUI.Box(new Rect(550, 346, 100 * _correct, 40 * _correct), string.Empty, SettingBtnOff);
            // The Sound hit area starts 12 units above the sprite rather than 20, and the toggle
            // changes only the PlayerPrefs key, with no field set.
            if (GUI.Button(new Rect(550 - 30 * _correct, 346 - 12 * _correct, 160 * _correct, 72 * _correct), string.Empty, new GUIStyle()))
            {
                PlayerPrefs.SetInt("Sound", 1);
                print(PlayerPrefs.GetInt("Sound"));

                ButtonSound.clip = buttonSound[0];
                ButtonSound.enabled = true;
                ButtonSound.Play();
            }
        }
        else {

            GUI.Box(new Rect(550, 346, 100 * _correct, 40 * _correct), string.Empty, SettingBtnOn);
            if (GUI.Button(new Rect(550 - 30 * _correct, 346 - 12 * _correct, 160 * _correct, 72 * _correct), string.Empty, new GUIStyle()))
            {
                PlayerPrefs.SetInt("Sound", 0);
                print(PlayerPrefs.GetInt("Sound"));

                ButtonSound.clip = buttonSound[0];
                ButtonSound.enabled = true;
                ButtonSound.Play();
            }
        }

        // The FAQ button opens an external web page through Application.OpenURL.
        if (GUI.Button(new Rect(1035, 246, 140 * _correct, 42 * _correct), "FAQ", HelpBtn))
        {
            Application.OpenURL("https://community.example/faq");

            ButtonSound.clip = buttonSound[0];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }


        if (GUI.Button(new Rect(1300, 246, 140 * _correct, 42 * _correct), "FACEBOOK", FacebookBtn))
        {
            // The share button calls the static Post method of PostingFacebook and then plays the
            // press sound.
            PostingFacebook.Post();

            ButtonSound.clip = buttonSound[0];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }

        ClearText.normal.textColor = Color_One;
        ClearText.alignment = TextAnchor.UpperCenter;
        ClearText.fontSize = 50;

        GUI.Box(new Rect(560, 450, 800, 50), string.Empty + HelpText[12], ClearText);


        GUI.DrawTexture(new Rect(402f, 552f, 285 * _correct, 172 * _correct), StyleFirst);
        GUI.DrawTexture(new Rect(1052f, 552f, 285 * _correct, 172 * _correct), StyleSecond);

        // Each control preview is a button that stores Control as 0 or 1. The highlight below
        // reads PlayerPrefs after these buttons, so a click shows its selection in the same pass.
        if (GUI.Button(new Rect(400f, 550f, 290 * _correct, 177 * _correct), string.Empty, SettingStileSetBtn))
        {
            PlayerPrefs.SetInt("Control", 0);

            ButtonSound.clip = buttonSound[0];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }
        if (GUI.Button(new Rect(1050f, 550f, 290 * _correct, 177 * _correct), string.Empty, SettingStileSetBtn))
        {
            PlayerPrefs.SetInt("Control", 1);

            ButtonSound.clip = buttonSound[0];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }

        // The SettingStileSet box is drawn after both buttons so that it overlays the chosen
        // preview; any stored value other than 0 highlights the second one.
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            GUI.Box(new Rect(400f, 550f, 290 * _correct, 177 * _correct), string.Empty, SettingStileSet);
        }
        else
        {
            GUI.Box(new Rect(1050f, 550f, 290 * _correct, 177 * _correct), string.Empty, SettingStileSet);
        }

        // The back button is centred horizontally at 960 minus half its scaled width, for example
        // 960 - 118.5 = 841.5 when _correct is 1.
        if (GUI.Button(new Rect(960 - 237*_correct/2, 842, 237 * _correct, 75 * _correct), string.Empty + HelpButtonText[0], NewBlueBtn))
        {
            menuPosition = "MainMenu";

            ButtonSound.clip = buttonSound[1];
            ButtonSound.enabled = true;
            ButtonSound.Play();
        }
    }

}
