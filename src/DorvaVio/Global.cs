/*
 * Caches scene objects and components in static fields so other scripts reach them through Global
 * without searching the scene. The fields stay null until Start runs, and a Start on another
 * instance overwrites them.
 */
using DorvaVio;
using UnityEngine;

namespace DorvaVio
{
public class Global : MonoBehaviour
{
    public  static UIcontral mUIcontral;
    public  static PlayerMove mPlayerMove;
    public  static GameObject mQuan;
    public  static GameQuan mGameQuan;
    public  static AudioSource[] mAudios;
    public  static GameObject mPlayer;
    public  static Transform mAIroot;
    public  static Transform mSProot;
    public  static Transform mCam;
    public  static Transform mShowpoint ;
    public static PlayerMove1 mPlayer2;
    public static   GameObject mBoxCollider;
    public static GameObject ship;
    public static GameObject mPlayer1;
    /// <summary>
    /// Most lookups use child names under this object; a missing child makes Find return null and
    /// the next access throw. "player" and "player1" each feed two fields, and mAudios takes the
    /// AudioSources on this object itself.
    /// </summary>
    void Start()
    {
        mUIcontral = GameObject.Find("UI").GetComponent<UIcontral>();
        mPlayerMove = transform.Find("player").GetComponent<PlayerMove>();
        mQuan = transform.Find("Cone").gameObject;
        mGameQuan = mQuan.GetComponent<GameQuan>();
        mAudios = transform.GetComponents<AudioSource>();
        mPlayer = transform.Find("player").gameObject;
        mPlayer1 = transform.Find("player1").gameObject;
        mAIroot = transform.Find("AI");
        mSProot=transform.Find("sphere");
        mCam = Camera.main.transform;
        mShowpoint = transform.Find("showpoint");
        mPlayer2= transform.Find("player1").GetComponent<PlayerMove1>();
        mBoxCollider=transform.Find("boxCollider").gameObject;
        ship=transform.Find("Gem_U_571").gameObject;
    }


}
}
