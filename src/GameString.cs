/*
 * Loads the game's display strings once and exposes them through one static object. Init reads the
 * text asset at "Chinese/gameString" through HallResHelper, then hands its text to XMlDesSer to
 * build a CNString, which it stores in the shared static field. Code reading GameString.cnString
 * needs Init to have run first; before that the field is still null.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GameString{
    /// <summary>
    /// Shared by all callers; set by each call to Init, so a later call replaces the earlier
    /// object.
    /// </summary>
    public static CNString cnString;
    public static void Init(){
        TextAsset textAsset = HallResHelper.LoadTexgAsset("Chinese/gameString");
        // The asset's text is passed whole to the deserializer, which produces the CNString that
        // fills the fields below.
        cnString = XMlDesSer.XmlDeserialize<CNString>(textAsset.text);
    }

}

/// <summary>
/// Plain holder of strings with no logic of its own; its public fields are the members the
/// deserialized text is read into, and any field not filled stays null.
/// </summary>
public class CNString{
    public string Hu_FengYiSe;
    public string Hu_JiangYiSe;
    public string Hu_QingYiSe;
    public string Hu_PengPengHu;
    public string Hu_QuanQiuRen;
    public string Hu_HaiDiLao;
    public string Hu_GangKai;
    public string Liang_xuanze;
    public string Liang_dachu;
    public string Hu_PiHu;
    public string Hu_QiDui;
    public string Hu_XiaoSanYuan;
    public string Hu_DaSanYuan;
    public string Hu_Long;
    public string Hu_Shuang;
    public string Hu_SanYuan;
    public string Hu_KaWuXing;
    public string Hu_SiGuiYi;
    public string Hu_Ming;
    public string Hu_An;
    public string Hu_ShouZhuaYi;
    public string Hu_GangShangPao;
    public string Hu_LiangDao;
    public string Hu_QiangGang;
    public string Sf_kaikou;
    public string Sf_zfgang;
    public string Sf_lzgang;
    public string Sf_gangqian;
    public string Sf_piaoqian;
    public string Sf_huqian;
    public string Sf_buting;
    public string Sf_tingpai;
    public string Sf_chajiao;
    public string Sf_baozhuang;
    public string Sf_mgang;
    public string Sf_agang;
    public string Sf_zimo;
    public string Sf_yipaoduoxiang;
    public string Sf_piao;
    public string Sf_bupiao;
    public string Sf_fangcong;
    public string Sf_zhuang;
    public string Sf_yinhu;
    public string Sf_heji;
    public string Sf_fan;
    public string Sf_chumen;
    public string Sf_dijin;
    public string Sf_cfbl;
    public string Sf_sfjs;
    public string Sf_djjb;
    public string Sf_bei;
    public string Tp_paidui;
    public string Tp_likai;
    public string Tp_wait;
    public string btn_Start;
    public string btn_ChangeDesk;
    public string btn_QuitDesk;
    public string gametip_exitDesk;
}
