/*
 * Drives a test menu for the channel SDKs. Start fills labels from PlatformMessage, wires the
 * buttons, and disables the ones that do not fit the current channel or server type. Each entry in
 * btns is bound by index to a method SDK1 to SDK8, which forwards a numeric command or ad request
 * to the SDK object for the active channel. Rewarded callbacks raise a counter shown in the video
 * label. Update keeps a decorative cube orbiting.
 */
using UnityEngine;
using UnityEngine.UI;
using LORVILOR;

public class GameMainSet : MonoBehaviour
{
   public Transform cube;
    public Text channel;
    public Text emil;
    public Text video;
    public GameObject start;
    public GameObject test;
    public Button btn_more;
    public Button btn_yszc;
    public Button btn_start;

    public Button[] btns;
    /// <summary>
    /// Counts callbacks that returned code 1 from either kind of video ad.
    /// </summary>
    int videoNum=0;

    void Start()
    {
        
        // Substitutes mQQ for the "@Pararm1" placeholder in the label text. Channel 3 then hides
        // the label's whole parent.
        emil.text = emil.text.Replace("@Pararm1", PlatformMessage.mQQ);
        // An unknown channel value leaves the channel label as it is.
        switch (PlatformMessage.mChannel)
        {
            case 1:
                channel.text = "OPPO";
                break;
            case 2:
                channel.text = "VIVO";
                break;
            case 3:
                channel.text = "华为";
                emil.transform.parent.gameObject.SetActive(false);
                break;
        }

        btn_start.onClick.AddListener(OnClickBtnStart);

        // On the dev server no listeners are attached to btns, and every one of them is also made
        // non-interactable.
        if (PlatformMessage.mServertype == "dev_server")
        {
            btn_yszc.gameObject.SetActive(false);
            btn_more.gameObject.SetActive(false);
            for (int i = 0; i < btns.Length; i++)
            {
                    btns[i].interactable = false;
            }
        }
        else
        {
            if (PlatformMessage.mChannel == 1)
            {
                btn_more.onClick.AddListener(() => {
                    GameEntry.OPPOSDK.OPPOCommon(7);
                });
            }
            else
            {
                btn_more.gameObject.SetActive(false);
            }
            btn_yszc.onClick.AddListener(OnClickBtnYSZC);

            for (int i = 0; i < btns.Length; i++)
            {
                // Copying i into id gives each lambda its own value, so button 0 calls SDK1 and
                // button 7 calls SDK8. The fixed indices below require btns to hold at least eight
                // entries.
                int id = i + 1;
                btns[i].onClick.AddListener(()=>OnClickBtns(id));
            }
        }

        // Index 4 maps to SDK5, which has an empty body.
        btns[4].interactable = false;

        // btns[6] maps to SDK7, which calls only the VIVO-named handler, and btns[7] maps to SDK8,
        // which calls only the OPPO-named handler. Each channel therefore disables the button or
        // buttons that target another channel.
        if (PlatformMessage.mChannel == 1)
        {
            btns[6].interactable = false;
        }
        else if (PlatformMessage.mChannel == 2)
        {
            btns[7].interactable = false;
        }
        else if (PlatformMessage.mChannel == 3)
        {
            btns[6].interactable = false;
            btns[7].interactable = false;
        }

    }

    private void OnClickBtns(int id)
    {

        // Methods are found by their name string, so renaming SDK1 to SDK8 silently detaches the
        // buttons.
        Invoke("SDK" + id, 0);
    }

    void SDK1()
    {
        if (PlatformMessage.mChannel == 1)
        {
            GameEntry.OPPOSDK.OPPOCommon(6);
        }
        else if (PlatformMessage.mChannel == 2)
        {
            GameEntry.VIVOSDK.VIVOCommon(6);
        }
        else if (PlatformMessage.mChannel == 3)
        {
            GameEntry.HUAWEISDK.HUAWEICommon(6);
        }

    }

     void SDK2()
    {
        if (PlatformMessage.mChannel == 1)
        {
            GameEntry.OPPOSDK.OPPOCommon(4);
        }
        else if (PlatformMessage.mChannel == 2)
        {
            GameEntry.VIVOSDK.VIVOCommon(4);
        }
        else if (PlatformMessage.mChannel == 3)
        {
            GameEntry.HUAWEISDK.HUAWEICommon(4);
        }

    }

    void SDK3()
    {
        if (PlatformMessage.mChannel == 1)
        {
            // Only callback code 1 counts as a reward. Any other code leaves the counter
            // unchanged.
            GameEntry.OPPOSDK.OPPOADVideoPlay(null,( code)=> {

                if (code == 1)
                {
                    videoNum++;
                    video.text = "视频奖励数:"+ videoNum;
                }
            });
        }
        else if (PlatformMessage.mChannel == 2)
        {
            GameEntry.VIVOSDK.VIVOADVideoPlay(null, (code) => {

                if (code == 1)
                {
                    videoNum++;
                    video.text = "视频奖励数:" + videoNum;
                }
            });
        }
        else if (PlatformMessage.mChannel == 3)
        {
            GameEntry.HUAWEISDK.HUAWEIADVideoPlay(null, (code) => {

                if (code == 1)
                {
                    videoNum++;
                    video.text = "视频奖励数:" + videoNum;
                }
            });
        }

    }

    void SDK4()
    {
        if (PlatformMessage.mChannel == 1)
        {
            GameEntry.OPPOSDK.OPPOADInsterVideoPlay(null, (code) => {

                if (code == 1)
                {
                    videoNum++;
                    video.text = "视频奖励数:" + videoNum;
                }
            });
        }
        else if (PlatformMessage.mChannel == 2)
        {
            // Channels 2 and 3 pass no callback here, so interstitials raise the counter only on
            // channel 1.
            GameEntry.VIVOSDK.VIVOADInsterVideoPlay(null, null);
        }
        else if (PlatformMessage.mChannel == 3)
        {
            GameEntry.HUAWEISDK.HUAWEIADInsterVideoPlay(null, null);
        }
    }

    void SDK5()
    {
    }

    void SDK6()
    {
        if (PlatformMessage.mChannel == 1)
        {
            // The same button sends command 9 on channel 1 and command 3 on the other channels.
            GameEntry.OPPOSDK.OPPOCommon(9);
        }
        else if (PlatformMessage.mChannel == 2)
        {
            GameEntry.VIVOSDK.VIVOCommon(3);
        }
        else if (PlatformMessage.mChannel == 3)
        {
            GameEntry.HUAWEISDK.HUAWEICommon(3);
        }
    }

    void SDK7()
    {
        GameEntry.VIVOSDK.VIVOCommon(7);
    }

    void SDK8()
    {
        GameEntry.OPPOSDK.OPPOCommon(3);
    }



    void OnClickBtnStart()
    {
        // Swaps the start panel for the test panel, and OnClickBtnReturn swaps them back.
        test.SetActive(true);
        start.SetActive(false);
    }

    public void OnClickBtnReturn()
    {
        test.SetActive(false);
        start.SetActive(true);
    }

    void OnClickBtnYSZC()
    {
        GameEntry.UI.pag_Protocol.SetActive(true);
    }

    void Update()
    {
        // Orbits the world origin about the Z axis at 100 degrees per second while also spinning
        // on its local Y axis at 30 degrees per second.
        cube.RotateAround(Vector3.zero, Vector3.forward, Time.deltaTime * 100);
        cube.Rotate(Vector3.up, Time.deltaTime * 30);

    }


}
