/*
 * Drives the whole menu and in-game interface of a fish game from one component. Awake loads the
 * saved FishData and the prefabs; Start looks up every panel and widget under this transform by
 * path and then calls OnBtnEnterClick, which shows the fish picker and wires every button once.
 * From the picker the player confirms an unlocked fish, then picks either a timed level mode
 * (GameShow1, minimap, countdown coroutine) or a ten-racer race mode (GameShow2, distance
 * counter). Progress lives in the static data object, and each change to coins, unlocks or the
 * chosen fish or level is written back with GameData.SavelocalData. Static panels, texts and
 * counters let other scripts call ShowUIN, Show1UIN, Show1UIR and OpenResult to report catches,
 * placings and results, so those calls need Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LBT = LORVILOR;

namespace DorvaVio
{
    public class UIcontral : MonoBehaviour
    {
        /// <summary>
        /// Top-level panels, found under this transform in Start. They are static so static methods
        /// such as OpenResult can toggle them; the button handlers switch between the picker panels
        /// GameChange1 to GameChange3.
        /// </summary>
        public static GameObject mGameChange1;
        public static GameObject mGameChange2;
        public static GameObject mGameChange3;
        public static GameObject mGameTop;
        public static GameObject mGameShow1;
        public static GameObject mGameShow2;
        public static GameObject mGameRE;
        public static GameObject mGameTip;

        /// <summary>
        /// Message text of the GameTip dialog. The two tip buttons below are rewired on every
        /// TipInitSet call.
        /// </summary>
        Text text_tip;
        Text text_coin;
        Button btn_tipOk;
        Button btn_tipNO;


        /// <summary>
        /// Signature of the action a tip dialog runs once it is confirmed, for example
        /// OnBtnStartClick1 to begin a level.
        /// </summary>
        public delegate void CallBack();

        /// <summary>
        /// Sub-panels of GameRE: the pause panel and the result panel, which holds separate win and
        /// lose frames. OpenResult chooses which of them are visible.
        /// </summary>
        static GameObject pag_esc;
        static GameObject pag_result;
        static GameObject pag_lose;
        static GameObject pag_win;

        /// <summary>
        /// ChangeUI1
        /// </summary>
        Button btn_left;
        Button btn_right;
        Button btn_sure;
        Button btn_lock;
        Text text_fish;
        Button btn_AD;

        /// <summary>
        /// ChangeUI2
        /// </summary>
        Button btn_modeone;
        Button btn_modetwo;
        Button btn_return2;

        /// <summary>
        /// ChangeUI3
        /// </summary>
        Button btn_return3;
        Button btn_start;
        Toggle[] tog_group;

        /// <summary>
        /// ShowUI1
        /// </summary>
        static bool[] mapisShow = new bool[6] { true, false, false, false, false, false };
        static Text text_oneR;
        static Text text_oneN;
        Button btn_Esc1;

        /// <summary>
        /// ShowUI2
        /// </summary>
        static Text text_twoR;
        static Text text_twoN;
        Button btn_Esc2;

        /// <summary>
        /// ResultUI
        /// </summary>
        static Text text_wincoin;
        static Text text_title;

        /// <summary>
        /// 地图显示
        /// </summary>
        static List<GameObject> mappoint;
        /// <summary>
        /// Level-mode AI roots in spawn order. Entry k drives minimap marker k + 1 in ShowMap, and
        /// the list is rebuilt whenever a level starts or restarts.
        /// </summary>
        List<GameObject> mapobj;
        /// <summary>
        /// Gates ShowMap in Update. It is set true once a level is built and false when the player
        /// leaves level mode.
        /// </summary>
        bool isupdate = false;

        /// <summary>
        /// 加速相关
        /// </summary>
        Button btn_speed;
        /// <summary>
        /// Radial cooldown overlay on the speed button. Its fill runs from 1 down to 0 while the
        /// boost lasts.
        /// </summary>
        Image img_img;
        /// <summary>
        /// Remaining boost fraction, lowered by 0.01 on each BtnInit tick.
        /// </summary>
        float imgnum;
        /// <summary>
        /// Speed effect object, fetched on the first boost as the first child of Global.mPlayer1.
        /// </summary>
        GameObject fxspeed;

        /// <summary>
        /// Prefabs loaded in Awake. pfb_fish[i] holds fish id i + 1, and ids run from 1 to maxNum,
        /// so every lookup subtracts 1 from a fish id.
        /// </summary>
        public static GameObject[] pfb_fish;
        public static GameObject pfb_ai;
        public static GameObject pfb_sphere;
        public static GameObject pfb_aione;
        /// <summary>
        /// Saved player progress: coins, chosen fish and level, and unlock flags. Instance and
        /// static methods share it through this static field.
        /// </summary>
        public static FishData data;

        /// <summary>
        /// Runs before Start, so the data and prefabs are ready when OnBtnEnterClick instantiates
        /// the first preview. The resource list is read by position: entry 0 is the AI root,
        /// entries 1 to maxNum are the fish, and entries 11 and 12 are the sphere and single-AI
        /// root prefabs.
        /// </summary>
        private void Awake()
        {
            data = GameData.GetlocalData();
            pfb_fish = new GameObject[maxNum];
            for (int i = 0; i < maxNum; i++)
            {
                pfb_fish[i] = Resources.Load<GameObject>(GameData.resource()[i + 1]);
            }
            pfb_ai = Resources.Load<GameObject>(GameData.resource()[0]);
            pfb_sphere = Resources.Load<GameObject>(GameData.resource()[11]);
            pfb_aione = Resources.Load<GameObject>(GameData.resource()[12]);
        }

       
        /// <summary>
        /// Resolves every UI reference by hierarchy path. If a child is renamed or moved, Find
        /// returns null and the following .gameObject or GetComponent throws. The method ends with
        /// OnBtnEnterClick, which needs all of these references set.
        /// </summary>
        void Start()
        {
            mGameChange1 = transform.Find("GameChange1").gameObject;
            mGameChange2 = transform.Find("GameChange2").gameObject;
            mGameChange3 = transform.Find("GameChange3").gameObject;
            mGameTop = transform.Find("GameTop").gameObject;
            mGameShow1 = transform.Find("GameShow1").gameObject;
            mGameShow2 = transform.Find("GameShow2").gameObject;
            mGameRE = transform.Find("GameRE").gameObject;
            mGameTip = transform.Find("GameTip").gameObject;

            pag_esc = mGameRE.transform.Find("PanelESC").gameObject;
            pag_result = mGameRE.transform.Find("PanelResult").gameObject;
            pag_lose = pag_result.transform.Find("kuang/lose").gameObject;
            pag_win = pag_result.transform.Find("kuang/win").gameObject;

            text_wincoin = pag_win.transform.Find("TextCoin").GetComponent<Text>();
            text_title = pag_win.transform.Find("Text").GetComponent<Text>();


            pag_esc.transform.Find("Image/BtnClose").GetComponent<Button>().onClick.AddListener(OnBtnJXYX);
            pag_esc.transform.Find("Image/BtnReset").GetComponent<Button>().onClick.AddListener(OnBtnCXKS);
            pag_esc.transform.Find("Image/BtnExit").GetComponent<Button>().onClick.AddListener(OnBtnTCYX);

            pag_result.transform.Find("kuang/BtnRest").GetComponent<Button>().onClick.AddListener(OnBtnCXKS);
            pag_result.transform.Find("kuang/BtnExit").GetComponent<Button>().onClick.AddListener(OnBtnTCYX);


            text_oneR = mGameShow1.transform.Find("ImageT/TextT").GetComponent<Text>();
            text_oneN = mGameShow1.transform.Find("ImageN/TextN").GetComponent<Text>();

            // Joysticks are kept static so that ShowUIN and Fail can disable player control when a
            // level ends.
            mJoystick1 = mGameShow1.transform.Find("Joystick").GetComponent<Joystick>();

            btn_Esc1 = mGameShow1.transform.Find("Button").GetComponent<Button>();

            btn_speed = mGameShow1.transform.Find("BtnSpeed").GetComponent<Button>();
            img_img = mGameShow1.transform.Find("BtnSpeed/img").GetComponent<Image>();

            // Minimap markers map/0 to map/5. Index 0 is the player and indices 1 to 5 are level
            // fish.
            mappoint = new List<GameObject>();
            for (int i = 0; i < 6; i++)
            {
                GameObject go = mGameShow1.transform.Find("map/" + i).gameObject;
                mappoint.Add(go);                
            }
            
            mJoystick2 = mGameShow2.transform.Find("Joystick").GetComponent<Joystick>();

            text_twoR = mGameShow2.transform.Find("ImageR/TextR").GetComponent<Text>();
            text_twoN = mGameShow2.transform.Find("ImageN/TextN").GetComponent<Text>();

            btn_Esc2 = mGameShow2.transform.Find("Button").GetComponent<Button>();

            btn_AD = mGameTop.transform.Find("BtnAD").GetComponent<Button>();
            text_coin = mGameTop.transform.Find("Image/Textcoin").GetComponent<Text>();


            /// <summary>
            /// ChangeUI2
            /// </summary>
            btn_modeone = mGameChange2.transform.Find("BtnModeone").GetComponent<Button>();
            btn_modetwo = mGameChange2.transform.Find("BtnModetwo").GetComponent<Button>();
            btn_return2 = mGameChange2.transform.Find("BtnReturn").GetComponent<Button>();

            /// <summary>
            /// ChangeUI1
            /// </summary>
            btn_left = mGameChange1.transform.Find("BtnLeft").GetComponent<Button>();
            btn_right = mGameChange1.transform.Find("BtnRight").GetComponent<Button>();
            btn_sure = mGameChange1.transform.Find("BtnSure").GetComponent<Button>();
            btn_lock = mGameChange1.transform.Find("BtnLock").GetComponent<Button>();
            text_fish = mGameChange1.transform.Find("Image/Text").GetComponent<Text>();

            /// <summary>
            /// ChangeUI3
            /// </summary>
            btn_return3 = mGameChange3.transform.Find("BtnReturn").GetComponent<Button>();
            btn_start = mGameChange3.transform.Find("BtnStart").GetComponent<Button>();
            // One toggle per level, taken from the scroll content by child order. Toggle i stands
            // for level i + 1.
            tog_group = new Toggle[maxNum];
            Transform t = mGameChange3.transform.Find("Scroll View/Viewport/Content");
            for (int i = 0; i < maxNum; i++)
            {
                tog_group[i] = t.GetChild(i).GetComponent<Toggle>();

            }

            text_tip = mGameTip.transform.Find("Text").GetComponent<Text>();

            btn_tipOk = mGameTip.transform.Find("kuang/BtnRest").GetComponent<Button>();

            btn_tipNO = mGameTip.transform.Find("kuang/BtnExit").GetComponent<Button>();
            
            OnBtnEnterClick();
        }



        /// <summary>
        /// Shows the GameTip dialog with str. In single-button mode the NO button is hidden and OK
        /// runs callback; with istwo, OK quits the application and NO runs callback. On the public
        /// server it first makes a channel SDK call with code 4, choosing the SDK by mChannel: 1,
        /// 2, or any other value.
        /// </summary>
        void TipInitSet(string str, CallBack callback = null,bool istwo = false)
        {
            if (LBT.PlatformMessage.mServertype == "public_server")
            {
                if (LBT.PlatformMessage.mChannel == 1)
                {
                    LBT.GameEntry.OPPOSDK.OPPOCommon(4);
                }
                else if (LBT.PlatformMessage.mChannel == 2)
                {
                    LBT.GameEntry.VIVOSDK.VIVOCommon(4);
                }
                else
                {
                    LBT.GameEntry.HUAWEISDK.HUAWEICommon(4);
                }
            }
            
            text_tip.text = str;
            if (istwo)
            {
                // Listeners are added on every call. OnTipSure removes them all, so a later tip
                // does not also fire this callback.
                btn_tipOk.onClick.AddListener(OnQuit);
                btn_tipNO.onClick.AddListener(() =>
                {
                    OnTipSure(callback);
                });
            }
            else
            {
                btn_tipNO.gameObject.SetActive(false);
                btn_tipOk.transform.localPosition = new Vector3(0, -154, 0);
                btn_tipOk.onClick.AddListener(() =>
                {
                    OnTipSure(callback);
                });
            }
            
            mGameTip.SetActive(true);
        }

        /// <summary>
        /// Clears both buttons' listeners and hides the dialog before running callback. Because of
        /// this order, a callback that opens a new tip keeps the listeners that the new tip adds.
        /// </summary>
        void OnTipSure(CallBack callback = null)
        {
            btn_tipOk.onClick.RemoveAllListeners();
            btn_tipNO.onClick.RemoveAllListeners();
            mGameTip.SetActive(false);
            if (callback != null)
            {
                callback();
            }
        }

        public void OnQuit()
        {
            Application.Quit();
        }

        /// <summary>
        /// Shows the fish picker with a preview of the chosen fish and registers every button and
        /// toggle listener. It is called once from Start; calling it again would stack duplicate
        /// listeners.
        /// </summary>
        void OnBtnEnterClick()
        {
            mGameChange1.SetActive(true);
            // Fish ids are 1-based; id is the array index.
            int id = data.mcurfishId - 1;
            Instantiate(pfb_fish[id]).transform.SetParent(Global.mShowpoint);
            Global.mShowpoint.gameObject.SetActive(true);
            btn_left.onClick.AddListener(() =>
            {
                OnBtnLeftRightClick(true);
            });
            btn_right.onClick.AddListener(() =>
            {
                OnBtnLeftRightClick(false);
            });
            btn_sure.onClick.AddListener(OnBtnSureClick);
            btn_lock.onClick.AddListener(OnBtnLockClick);

            btn_AD.onClick.AddListener(OnBtnADClick);
            // The lock button shows only while the chosen fish is still locked, because a true
            // entry in mfishlock means the fish is unlocked.
            btn_lock.gameObject.SetActive(!data.mfishlock[id]);
            ShowCoin();


            text_fish.text = GameData.getfishdata(data.mcurfishId);

            mGameTop.SetActive(true);
            btn_modeone.onClick.AddListener(OnBtnModeOne);
            btn_modetwo.onClick.AddListener(OnBtnModeTwo);
            btn_return2.onClick.AddListener(OnBtnReturn2);

            btn_return3.onClick.AddListener(OnBtnReturn3);
            btn_start.onClick.AddListener(OnBtnStartClick);
            
            for (int i = 0; i < maxNum; i++)
            {
                Toggle t = tog_group[i];
                // Copied into a local inside the loop so each lambda captures its own level id
                // from 1 to maxNum, not the shared loop variable.
                int id1 = i + 1;
                t.onValueChanged.AddListener((bool isOn) =>
                {
                    OnToggleClick(id1, isOn);
                });
            }

            btn_Esc1.onClick.AddListener(OnBtnEscClick);
            btn_Esc2.onClick.AddListener(OnBtnEscClick);


            btn_speed.onClick.AddListener(OnBtnSpeedClick);
            // Audio 0 plays in the menus and audio 1 during play; the mode and exit handlers swap
            // the two.
            Global.mAudios[0].Play();
        }

        /// <summary>
        /// Starts a speed boost that raises player speed from 0.1 to 0.2 times the fish's base
        /// speed until BtnInit runs the cooldown out. The Button component's enabled flag doubles
        /// as the "boost available" state, so clicks during a boost do nothing.
        /// </summary>
        void OnBtnSpeedClick()
        {
            if (btn_speed.enabled)
            {
                btn_speed.enabled = false;
                Global.mPlayer2.moveSpeed = GameData.fishspeed[data.mcurfishId-1] * 0.2f;
                img_img.fillAmount = 1;
                imgnum = 1;
                img_img.enabled = true;
                if (fxspeed == null)
                {
                    fxspeed = Global.mPlayer1.transform.GetChild(0).gameObject;
                }
                fxspeed.SetActive(true);
                BtnInit();

            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// Self-rescheduling timer. Each tick lowers imgnum by 0.01 and re-invokes itself after 0.1
        /// s, so a boost lasts about 100 ticks, roughly 10 seconds. When the fraction reaches zero,
        /// it hides the effect, restores 0.1 times base speed and re-enables the button.
        /// </summary>
        void BtnInit()
        {
            if (imgnum>0)
            {
                imgnum -= 0.01f;
                img_img.fillAmount = imgnum;
                Invoke("BtnInit", 0.1f);
            }
            else
            {
                fxspeed.SetActive(false);
                Global.mPlayer2.moveSpeed = GameData.fishspeed[data.mcurfishId - 1] * 0.1f;
                btn_speed.enabled = true;
            }
        }

        /// <summary>
        /// Steps the chosen fish with wrap-around over 1..maxNum. With maxNum 10, left from 1 gives
        /// 10 and right from 10 gives 1. The choice is saved at once, whether or not the fish is
        /// unlocked.
        /// </summary>
        void OnBtnLeftRightClick(bool left)
        {
            if (left)
            {
                if (data.mcurfishId == 1)
                {
                    data.mcurfishId = maxNum;
                }
                else
                {
                    data.mcurfishId--;
                }
            }
            else
            {
                if (data.mcurfishId == maxNum)
                {
                    data.mcurfishId = 1;
                }
                else
                {
                    data.mcurfishId++;
                }
            }
            int id = data.mcurfishId - 1;
            GameData.SavelocalData(data);
            text_fish.text = GameData.getfishdata(data.mcurfishId);
            btn_lock.gameObject.SetActive(!data.mfishlock[id]);
            // Replaces the preview. The old preview is taken to be the child at index 2 of the
            // show point, and the new one is appended as the last child.
            Destroy(Global.mShowpoint.GetChild(2).gameObject);
            Instantiate(pfb_fish[id]).transform.SetParent(Global.mShowpoint);
        }

        /// <summary>
        /// Buys the chosen fish at its lockfishcoin price, and exact funds are enough: 300 coins
        /// against a price of 300 leaves 0 and unlocks the fish.
        /// </summary>
        void OnBtnLockClick()
        {
            int lastcoin = data.mcoin - GameData.lockfishcoin[data.mcurfishId - 1];
            if (lastcoin>=0)
            {
                data.mcoin = lastcoin;
                data.mfishlock[data.mcurfishId - 1] = true;
                GameData.SavelocalData(data);
                ShowCoin();
                btn_lock.gameObject.SetActive(false);
                TipInitSet("解锁成功!", null, false);
            }
            else
            {
                TipInitSet("金币不足!", null, false);
            }
        }


        /// <summary>
        /// Only an unlocked fish moves on to mode selection. The preview is hidden while the mode
        /// panels are up.
        /// </summary>
        void OnBtnSureClick()
        {
            if (data.mfishlock[data.mcurfishId - 1])
            {
                if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
                {
                    LBT.GameEntry.OPPOSDK.OPPOCommon(4);
                }
                else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
                {
                    LBT.GameEntry.VIVOSDK.VIVOCommon(4);
                }
                Global.mShowpoint.gameObject.SetActive(false);
                mGameChange1.SetActive(false);
                mGameChange2.SetActive(true);
            }
            else
            {
                TipInitSet("请先解锁该鱼!", null, false);
            }

        }

        /// <summary>
        /// Grants 1000 coins. On the dev server the coins are added at once. Otherwise mChannel
        /// picks which SDK's video call is made, and coins are added only when its callback reports
        /// code 1. Channels other than 1, 2 and 3 do nothing.
        /// </summary>
        void OnBtnADClick()
        {
            if (LBT.PlatformMessage.mServertype == "dev_server")
            {
                data.mcoin += 1000;
                GameData.SavelocalData(data);
                ShowCoin();
                TipInitSet("恭喜获得1000金币!", null, false);
                return;
            }
            if (LBT.PlatformMessage.mChannel == 1)
            {
                LBT.GameEntry.OPPOSDK.OPPOADInsterVideoPlay(null, (int code) =>
                {
                    if (code == 1)
                    {
                        data.mcoin += 1000;
                        GameData.SavelocalData(data);
                        ShowCoin();
                        TipInitSet("恭喜获得1000金币!", null, false);
                    }

                });
            }
            else if (LBT.PlatformMessage.mChannel == 2)
            {
                LBT.GameEntry.VIVOSDK.VIVOADVideoPlay(null,(int code) => {
                    if (code == 1)
                    {
                        data.mcoin += 1000;
                        GameData.SavelocalData(data);
                        ShowCoin();
                        TipInitSet("恭喜获得1000金币!", null, false);
                    }
                });
            }
            else if (LBT.PlatformMessage.mChannel == 3)
            {
                LBT.GameEntry.HUAWEISDK.HUAWEIADVideoPlay(null, (int code) => {
                    if (code == 1)
                    {
                        data.mcoin += 1000;
                        GameData.SavelocalData(data);
                        ShowCoin();
                        TipInitSet("恭喜获得1000金币!", null, false);
                    }
                });
            }

        }

        /// <summary>
        /// Coin label; refreshed after each coin change made here and on return to the menu.
        /// </summary>
        void ShowCoin()
        {
            text_coin.text = "" + data.mcoin;
        }


        /// <summary>
        /// Enters level selection. Turning on the current level's toggle fires OnToggleClick, which
        /// saves only if the id changed. The loop hides the lock icons of unlocked levels and never
        /// shows one.
        /// </summary>
        void OnBtnModeOne()
        {
            if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
            {
                LBT.GameEntry.OPPOSDK.OPPOCommon(4);
            }
            else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
            {
                LBT.GameEntry.VIVOSDK.VIVOCommon(4);
            }
            isLevelMode = true;
            mGameChange2.SetActive(false);
            mGameChange3.SetActive(true);
            tog_group[data.mcurlevelId - 1].isOn = true;
            for (int i = 0; i < maxNum; i++)
            {
                if (data.mlevellock[i])
                {
                    tog_group[i].transform.Find("lock").gameObject.SetActive(false);
                }
            }

        }

        /// <summary>
        /// Starts race mode. It switches to gameplay music and hides the top bar and picker.
        /// Through Invoke it then creates the nine AI racers after 0.5 s and the player after 1.5
        /// s, so both happen on later frames, in that order.
        /// </summary>
        void OnBtnModeTwo()
        {
            if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
            {
                LBT.GameEntry.OPPOSDK.OPPOCommon(4);
            }
            else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
            {
                LBT.GameEntry.VIVOSDK.VIVOCommon(4);
            }
            Global.mAudios[0].Stop();
            Global.mAudios[1].Play();
            isLevelMode = false;
            mGameTop.SetActive(false);
            mGameChange2.SetActive(false);
            Global.ship.SetActive(true);


            Invoke("CreatFish", 0.5f);


            Invoke("StartMode2", 1.5f);
        }

        /// <summary>
        /// Spawns nine AI racers under Global.mAIroot. Each is an AI root with the prefab at index
        /// 1 (fish id 2) as its model. Together with the player they make the ten racers that
        /// StartMode2 counts.
        /// </summary>
        void CreatFish()
        {
            for (int i = 0; i < 9; i++)
            {
                GameObject ai = Instantiate(pfb_ai);
                GameObject go = Instantiate(pfb_fish[1]);
                go.transform.SetParent(ai.transform);
                ai.transform.SetParent(Global.mAIroot);
                ai.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Shows the race HUD and resets its counters to 10 racers and 500 distance, matching the
        /// initial label text. The player's model is the chosen fish, parented under Global.mPlayer
        /// before movement is opened.
        /// </summary>
        void StartMode2()
        {
            mGameShow2.SetActive(true);

            fishnum = 10;
            text_twoN.text = "10/10";
            distance = 500;
            text_twoR.text = "500米";

            GameObject mPlayer = Instantiate(pfb_fish[data.mcurfishId - 1]);
            mPlayer.transform.SetParent(Global.mPlayer.transform);

            Global.mPlayer.SetActive(true);
            Global.mPlayerMove.Open();
            Global.mQuan.SetActive(true);

        }

        /// <summary>
        /// Goes back from mode choice to the fish picker and re-shows the preview that
        /// OnBtnSureClick hid.
        /// </summary>
        void OnBtnReturn2()
        {
            if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
            {
                LBT.GameEntry.OPPOSDK.OPPOCommon(4);
            }
            else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
            {
                LBT.GameEntry.VIVOSDK.VIVOCommon(4);
            }
            mGameChange2.SetActive(false);
            mGameChange1.SetActive(true);
            Global.mShowpoint.gameObject.SetActive(true);
        }

        /// <summary>
        /// Goes back from level selection to mode choice.
        /// </summary>
        void OnBtnReturn3()
        {
            if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
            {
                LBT.GameEntry.OPPOSDK.OPPOCommon(4);
            }
            else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
            {
                LBT.GameEntry.VIVOSDK.VIVOCommon(4);
            }
            mGameChange3.SetActive(false);
            mGameChange2.SetActive(true);
        }

        /// <summary>
        /// Sets normal speed (0.1 times base speed). For an unlocked level it shows a confirming
        /// tip whose callback, OnBtnStartClick1, starts the level; for a locked level it tries to
        /// buy it instead. Buying needs strictly more coins than locklevelcoin: at a price of 500,
        /// 500 coins is refused and 501 leaves 1.
        /// </summary>
        void OnBtnStartClick()
        {
            Global.mPlayer2.moveSpeed = GameData.fishspeed[data.mcurfishId - 1] * 0.1f;
            int id = data.mcurlevelId - 1;
            if (data.mlevellock[id])
            {
                // The tip shows the level number and its target count, which is the length of the
                // level's fish id array.
                TipInitSet("关卡" + data.mcurlevelId + ": 捕杀" + GameData.getLevelDatas(data.mcurlevelId).Length + "只目标", new CallBack(OnBtnStartClick1), false);
            }
            else
            {
                if (data.mcoin > GameData.locklevelcoin[id])
                {
                    data.mcoin -= GameData.locklevelcoin[id];
                    data.mlevellock[id] = true;
                    GameData.SavelocalData(data);
                    TipInitSet("关卡成功解锁!", null, false);
                    tog_group[id].transform.Find("lock").gameObject.SetActive(false);
                }
                else
                {
                    TipInitSet("解锁金币不足!", null, false);
                }
            }
        }


        /// <summary>
        /// Builds and starts a level. It shows GameShow1, hands a new player model to
        /// Global.mPlayer2, spawns one LevelAI per entry of the level's data, resets the minimap
        /// flags and starts the countdown.
        /// </summary>
        void OnBtnStartClick1()
        {
            if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
            {
                LBT.GameEntry.OPPOSDK.OPPOCommon(4);
            }
            else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
            {
                LBT.GameEntry.VIVOSDK.VIVOCommon(4);
            }
            Global.mAudios[0].Stop();
            Global.mAudios[1].Play();
            mGameTop.SetActive(false);
            mGameChange3.SetActive(false);
            mGameShow1.SetActive(true);
            Global.mBoxCollider.SetActive(true);
            GameObject player = Instantiate(pfb_fish[data.mcurfishId - 1]);
            Global.mPlayer2.OpenMove(player);
            int[] ints = GameData.getLevelDatas(data.mcurlevelId);
            _curTimer = GameData.leveltimer[data.mcurlevelId - 1];

            mapobj = new List<GameObject>();
            // Clears marker flags 1 to 5 first, so markers left from a longer earlier level do not
            // stay visible. Index 0, the player, stays true.
            for (int i = 1; i < 6; i++)
            {
                mapisShow[i] = false;
            }
            for (int i = 0; i < ints.Length; i++)
            {
                // Level data holds 1-based fish ids. Each enemy gets marker i + 1, the same number
                // passed to LevelAI.Init.
                int fishid = ints[i] - 1;
                GameObject ai = Instantiate(pfb_fish[fishid]);
                GameObject aione = Instantiate(pfb_aione);
                aione.transform.SetParent(Global.mAIroot);

                ai.transform.SetParent(aione.transform);
                aione.AddComponent<LevelAI>().Init(fishid, i + 1);

                mapisShow[i + 1] = true;
                mapobj.Add(aione);
            }
            fishnum = GameData.getLevelDatas(data.mcurlevelId).Length;

            text_oneN.text = "" + fishnum;
            // Time is shown as mm:ss; for example, 125 seconds gives 02:05.
            text_oneR.text = string.Format("{0:D2}:{1:D2}", _curTimer / 60, _curTimer % 60);

            // Started by name so that the string-based StopCoroutine calls in the restart and exit
            // handlers can stop it.
            StartCoroutine("TimeCountDown");

            for (int i = 0; i < 6; i++)
            {
                mappoint[i].SetActive(mapisShow[i]);
            }
            isupdate = true;
        }

        /// <summary>
        /// Counts _curTimer down once per second. When ShowUIN sets isOver, the next pass sets the
        /// -100 sentinel, which both ends the loop and marks a win. Reaching 0 by time ends in
        /// Fail. isOver is only checked between one-second waits, so a win is noticed at the next
        /// tick.
        /// </summary>
        IEnumerator TimeCountDown()
        {
            while (_curTimer > 0)
            {
                if (isOver)
                {
                    _curTimer = -100;
                }
                else
                {
                    yield return new WaitForSeconds(1f);

                    _curTimer--;
                    text_oneR.text = string.Format("{0:D2}:{1:D2}", _curTimer / 60, _curTimer % 60);
                }
            }
            if (_curTimer == -100)
            {
                Success();
            }
            else
            {
                Fail();
            }
        }

        /// <summary>
        /// Win path: titles the result panel and awards the level's levelcoin through OpenResult,
        /// which saves it.
        /// </summary>
        void Success()
        {
            text_title.text = "关卡奖励";

            OpenResult(false,true, GameData.levelcoin[data.mcurlevelId - 1]);
        }
        /// <summary>
        /// Lose path: disables the level joystick and shows the lose frame with no coins.
        /// </summary>
        void Fail()
        {
            mJoystick1.enabled = false;
            OpenResult(false,false);
        }


        /// <summary>
        /// Only the toggle being turned on matters; the one turned off also fires, with ison false,
        /// and is ignored. Saving only on a change avoids a write when OnBtnModeOne re-selects the
        /// current level.
        /// </summary>
        void OnToggleClick(int toggleid, bool ison)
        {
            if (ison)
            {
                if (toggleid != data.mcurlevelId)
                {
                    data.mcurlevelId = toggleid;
                    GameData.SavelocalData(data);
                }

            }
        }
        /// <summary>
        /// Opens the pause panel, since OpenResult defaults isesc to true.
        /// </summary>
        void OnBtnEscClick()
        {
            if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
            {
                LBT.GameEntry.OPPOSDK.OPPOCommon(4);
            }
            else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
            {
                LBT.GameEntry.VIVOSDK.VIVOCommon(4);
            }
            OpenResult();

        }

        /// <summary>
        /// Shows GameRE either as the pause panel (isesc) or as the result panel with its win or
        /// lose frame. A positive num is added to the saved coins and shown; zero or a negative
        /// value credits nothing. Other scripts can call it because it is static, but it relies on
        /// Start having set the panels and data.
        /// </summary>
        public static void OpenResult(bool isesc = true, bool iswin = false,int num = 0)
        {
            pag_esc.SetActive(isesc);
            pag_result.SetActive(!isesc);
            if (!isesc)
            {
                if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
                {
                    LBT.GameEntry.OPPOSDK.OPPOCommon(4);
                }
                else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
                {
                    LBT.GameEntry.VIVOSDK.VIVOCommon(4);
                }
                pag_lose.SetActive(!iswin);
                pag_win.SetActive(iswin);
                if (num>0)
                {
                    data.mcoin +=num;
                    GameData.SavelocalData(data);
                    text_wincoin.text = "+ " + num;
                }
            }
            mGameRE.SetActive(true);
        }
        /*------------------------------->
         * ESC继续游戏
         */
        void OnBtnJXYX()
        {
            mGameRE.SetActive(false);
        }
        /*------------------------------->
         * ESC重新开始
         */
        void OnBtnCXKS()
        {
            // Restart handler shared by the pause and result panels. The branch follows
            // isLevelMode, which the mode buttons set.
            if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
            {
                LBT.GameEntry.OPPOSDK.OPPOCommon(4);
            }
            else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
            {
                LBT.GameEntry.VIVOSDK.VIVOCommon(4);
            }
            // Level restart rebuilds the same level in place, as OnBtnStartClick1 does, but keeps
            // the player object. It calls Global.mPlayer2.CloseMove2 and destroys the old AI
            // roots.
            if (isLevelMode)
            {
                isOver = false;

                //重新开始关卡
                mGameRE.SetActive(false);
                Global.mPlayer2.CloseMove2();
                // Destroy is deferred to the end of the frame, so childCount does not shrink while
                // this loop runs and every child is visited.
                for (int i = 0; i < Global.mAIroot.childCount; i++)
                {
                    Destroy(Global.mAIroot.GetChild(i).gameObject);
                }
                int[] ints;
                ints = GameData.getLevelDatas(data.mcurlevelId);
                _curTimer = GameData.leveltimer[data.mcurlevelId - 1];

                mapobj = new List<GameObject>();
                for (int i = 0; i < ints.Length; i++)
                {
                    int fishid = ints[i] - 1;
                    GameObject ai = Instantiate(pfb_fish[fishid]);
                    GameObject aione = Instantiate(pfb_aione);
                    aione.transform.SetParent(Global.mAIroot);
                    ai.transform.SetParent(aione.transform);
                    aione.AddComponent<LevelAI>().Init(fishid, i + 1);
                    mapisShow[i + 1] = true;
                    mapobj.Add(aione);
                }

                // Stopped and restarted by name, so the old countdown cannot call Success or Fail
                // for the earlier run.
                StopCoroutine("TimeCountDown");
                fishnum = GameData.getLevelDatas(data.mcurlevelId).Length;
                text_oneN.text = "" + fishnum;
                text_oneR.text = string.Format("{0:D2}:{1:D2}", _curTimer / 60, _curTimer % 60);
                StartCoroutine("TimeCountDown");
                for (int i = 0; i < 6; i++)
                {
                    mappoint[i].SetActive(mapisShow[i]);
                }
                isupdate = true;

            }
            else
            {
                //重新开始竞速
                mGameRE.SetActive(false);
                mGameShow2.SetActive(false);
                for (int i = 0; i < Global.mAIroot.childCount; i++)
                {
                    Destroy(Global.mAIroot.GetChild(i).gameObject);
                }

                // Removes the racer model that StartMode2 added, which the code takes to be child
                // 7 of Global.mPlayer.
                Destroy(Global.mPlayer.transform.GetChild(7).gameObject);

                Global.mQuan.SetActive(false);
                Global.mGameQuan.enabled = true;


                for (int i = 0; i < Global.mSProot.childCount; i++)
                {
                    Destroy(Global.mSProot.GetChild(i).gameObject);
                }

                GameQuan.RemoveALL();

                Global.mPlayerMove.Close();
                Global.mPlayer.SetActive(false);
                // Puts the camera back at its start pose, then the race is re-spawned with the
                // same delays as in OnBtnModeTwo.
                Global.mCam.position = new Vector3(0, 0, -10);
                Global.mCam.eulerAngles = Vector3.zero;

                Global.ship.SetActive(true);
                Invoke("CreatFish", 0.5f);
                Invoke("StartMode2", 1.5f);
            }

        }

        /*------------------------------->
         * ESC退出游戏
         */
        void OnBtnTCYX()
        {
            // Leaves the game for the mode choice panel. It swaps back to menu music, stops audio
            // 2, refreshes the coins and shows the top bar.
            if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 1)
            {
                LBT.GameEntry.OPPOSDK.OPPOCommon(4);
            }
            else if (LBT.PlatformMessage.mServertype == "public_server" && LBT.PlatformMessage.mChannel == 2)
            {
                LBT.GameEntry.VIVOSDK.VIVOCommon(4);
            }
            Global.mAudios[1].Stop();
            Global.mAudios[0].Play();
            Global.mAudios[2].Stop();
            if (isLevelMode)
            {
                // Stopping isupdate and the countdown keeps ShowMap and Success or Fail from
                // running after the level is torn down.
                isupdate = false;
                isOver = false;
                mGameRE.SetActive(false);
                mGameShow1.SetActive(false);
                ShowCoin();
                mGameTop.SetActive(true);
                mGameChange2.SetActive(true);
                Global.mBoxCollider.SetActive(false);
                Global.mPlayer2.CloseMove();
                StopCoroutine("TimeCountDown");
                for (int i = 0; i < Global.mAIroot.childCount; i++)
                {
                    Destroy(Global.mAIroot.GetChild(i).gameObject);
                }
            }
            else
            {
                mGameRE.SetActive(false);
                mGameShow2.SetActive(false);
                ShowCoin();
                mGameTop.SetActive(true);
                mGameChange2.SetActive(true);
                for (int i = 0; i < Global.mAIroot.childCount; i++)
                {
                    Destroy(Global.mAIroot.GetChild(i).gameObject);
                }

                Destroy(Global.mPlayer.transform.GetChild(7).gameObject);

                Global.mQuan.SetActive(false);
                Global.mGameQuan.enabled = true;


                for (int i = 0; i < Global.mSProot.childCount; i++)
                {
                    Destroy(Global.mSProot.GetChild(i).gameObject);
                }

                GameQuan.RemoveALL();

                Global.mPlayerMove.Close();
                mJoystick1.enabled = false;
                Global.mPlayer.SetActive(false);
                Global.mCam.position = new Vector3(0, 0, -10);
                Global.mCam.eulerAngles = Vector3.zero;
            }

        }

        /*----------------------------------->
         * 供UTN脚本调用
         */
        public static void Show1UIN(bool isover = false)
        {
            // Each call lowers fishnum by one. With isover, fishnum + 1 is the player's place:
            // places 1 to 5 pay 6000 - place*1000 (place 3 gives 3000), places 6 to 9 pay 100, and
            // place 10 pays 0. Otherwise, once one racer is left, the player is first and gets
            // 5000. Both endings stop race movement and hide the player.
            fishnum--;
            if (isover)
            {
                int num = fishnum+1;
                text_title.text = "第"+num+"名";

                if (num < 6)
                {
                    OpenResult(false,true, 6000 - num * 1000);
                }
                else if (num < 10)
                {
                    OpenResult(false,true, 100);
                }
                else
                {
                    OpenResult(false,true, 0);
                }
                Global.mGameQuan.enabled = false;
                Global.mPlayerMove.Close();
                Global.mPlayer.SetActive(false);
            }
            else
            {
                if (fishnum == 1)
                {
                    text_title.text = "第1名";
                    OpenResult(false,true, 5000);
                    Global.mGameQuan.enabled = false;
                    Global.mPlayerMove.Close();
                    Global.mPlayer.SetActive(false);
                }
            }

            // The label shows racers left out of ten.
            text_twoN.text = "" + fishnum + "/10";
        }

        /// <summary>
        /// Each call takes one metre off the remaining distance and updates its label.
        /// </summary>
        public static void Show1UIR()
        {
            distance--;
            text_twoR.text = "" + distance + "米";
        }
        /*----------------------------------->
         * 静态变量用于数据之间调动
         */
        static int _curTimer;
        /// <summary>
        /// Counts fish left to catch in level mode and racers left in race mode; shared with
        /// ShowUIN and Show1UIN.
        /// </summary>
        public static int fishnum;
        /// <summary>
        /// Remaining race distance in metres, starting at 500.
        /// </summary>
        public static int distance;
        public static Joystick mJoystick1;
        public static Joystick mJoystick2;

        //判断游戏是否结束
        static bool isOver = false;
        //判断当前游戏模式
        static bool isLevelMode = true;
        /// <summary>
        /// Number of fish and also of levels. It sizes pfb_fish and tog_group and bounds the fish
        /// id wrap-around.
        /// </summary>
        static int maxNum = 10;
        
        /// <summary>
        /// Marks level fish num as caught. It lowers fishnum, hides the fish's minimap marker and
        /// stops ShowMap from moving it. At zero it sets isOver, which TimeCountDown turns into a
        /// win, and disables the level joystick.
        /// </summary>
        public static void ShowUIN(int num)
        {
            fishnum--;
            mapisShow[num] = false;
            mappoint[num].SetActive(false);
            text_oneN.text = "" + fishnum;
            if (fishnum == 0)
            {
                isOver = true;
                mJoystick1.enabled = false;
            }
        }


        /// <summary>
        /// Moves the minimap markers every frame while a level is running.
        /// </summary>
        void Update()
        {
            if (isupdate)
            {
                ShowMap();
            }
        }


        /// <summary>
        /// Projects world positions onto the minimap: x and z, times 2, become the marker's local x
        /// and y, so a fish at (10, 0, -5) sits at (20, -10). The player marker also rotates by the
        /// negative of the player's yaw. Marker i reads mapobj[i - 1], and only flagged markers are
        /// read.
        /// </summary>
        void ShowMap()
        {
            Vector3 v3 = Global.mPlayer1.transform.position * 2;
            mappoint[0].transform.localPosition = new Vector3(v3.x, v3.z, 0);
            mappoint[0].transform.eulerAngles = new Vector3(0, 0, -Global.mPlayer1.transform.eulerAngles.y);
            for (int i = 1; i < 6; i++)
            {
                if (mapisShow[i])
                {
                    v3 = mapobj[i - 1].transform.position * 2;
                    mappoint[i].transform.localPosition = new Vector3(v3.x, v3.z, 0);
                }
            }
        }

        public void OnBtnSelectClick()
        {
            
        }
    }
}
