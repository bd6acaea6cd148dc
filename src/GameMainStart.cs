/*
 * Prepares the start screen: it puts a PlatformMessage value into the emil text in place of a
 * placeholder token, labels the channel, and wires the buttons according to mServertype and
 * mChannel. btn_start is wired in every case and loads the Game scene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using LORVILOR;

public class GameMainStart : MonoBehaviour
{
    public Text channel;
    public Text emil;
    public Button btn_more;
    public Button btn_yszc;
    public Button btn_start;

    void Start()
    {
        emil.text = emil.text.Replace("@Pararm1", PlatformMessage.mQQ);
        // A channel other than 1, 2 or 3 leaves channel's text as authored; channel 3 also hides
        // the emil text's parent object.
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

        if (PlatformMessage.mServertype == "dev_server")
        {
            btn_yszc.gameObject.SetActive(false);
            btn_more.gameObject.SetActive(false);
        }
        else
        {
            // Outside dev_server, btn_more works only on channel 1 and is hidden otherwise, while
            // btn_yszc opens the protocol page.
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
        }
        btn_start.onClick.AddListener(OnClickBtnStart);
    }

    void OnClickBtnStart()
    {
        GameEntry.Scene.LoadSceneAsync("Game");
    }

    void OnClickBtnYSZC()
    {
        GameEntry.UI.pag_Protocol.SetActive(true);
    }
}
