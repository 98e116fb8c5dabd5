/*
 * Several Unity UI and audio helpers for a pot-based table game. Xiazulabel styles and fills the
 * coin labels of one pot. bdx_SoundHelper loads clips from Resources or a downloaded asset bundle,
 * caches them and plays them on AudioSources picked by bdx_SoundType. bdx_TeachAni runs a scripted
 * tutorial round by calling into bdx_GameRun, bdx_ShowXiazu and the countdown bar bdx_UIDaojishi.
 * When that bar runs out, it clears bdx_GameRun.Self.xiazu and resets bdx_ShowXiazu. The
 * singletons publish their first instance in Start, so Self is null until then; handlers added to
 * MessageLogic in Start are removed again on event_ClearGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain object, not a component, holding one pot's label references; all Transform and UILabel
/// fields must be assigned before bianhao is set or any method runs, since each of them
/// dereferences them.
/// </summary>
public class Xiazulabel
{
    public long allcoin;
    /// <summary>
    /// Backing value for bianhao; 0 selects the first colour scheme and a replacing, not adding,
    /// play-coin total.
    /// </summary>
    private byte bianh;
    public Transform face;
    public string diannum;
    public UILabel Diannum;
    public UILabel Allcoin;
    public Transform Playanim;
    public UILabel Playcoin;
    public long playcoin;
    public Transform pot;

    /// <summary>
    /// Setting restyles both labels: 0 takes the bdx_ShowXiazu zj colour set, any other value the
    /// play colour set; both use a 5-pixel outline.
    /// </summary>
    public byte bianhao
    {
        get
        {
            return this.bianh;
        }
        set
        {
            this.bianh = value;
            if (value == 0)
            {
                this.Playcoin.bColor = bdx_ShowXiazu.bzjcol1;
                this.Playcoin.eColor = bdx_ShowXiazu.ezjcol1;
                this.Playcoin.effectStyle = UILabel.Effect.Outline;
                this.Playcoin.EffectPix = 5f;
                this.Playcoin.effectColor = bdx_ShowXiazu.efzjcol1;
                this.Allcoin.bColor = bdx_ShowXiazu.bzjcol2;
                this.Allcoin.eColor = bdx_ShowXiazu.ezjcol2;
                this.Allcoin.effectStyle = UILabel.Effect.Outline;
                this.Allcoin.EffectPix = 5f;
                this.Allcoin.effectColor = bdx_ShowXiazu.efzjcol2;
            }
            else
            {
                this.Playcoin.bColor = bdx_ShowXiazu.bplaycol1;
                this.Playcoin.eColor = bdx_ShowXiazu.eplaycol1;
                this.Playcoin.effectStyle = UILabel.Effect.Outline;
                this.Playcoin.EffectPix = 5f;
                this.Playcoin.effectColor = bdx_ShowXiazu.efplcol1;
                this.Allcoin.bColor = bdx_ShowXiazu.bplaycol2;
                this.Allcoin.eColor = bdx_ShowXiazu.eplaycol2;
                this.Allcoin.effectStyle = UILabel.Effect.Outline;
                this.Allcoin.EffectPix = 5f;
                this.Allcoin.effectColor = bdx_ShowXiazu.efplcol2;
            }
        }
    }

    /// <summary>
    /// Moves both labels to fixed local positions chosen by zhuan (0 or not) and bianhao; only
    /// bianhao 0 and 2 are handled, other values leave positions as they are. Example: zhuan 1,
    /// bianhao 0 puts Allcoin at z 42 and Playcoin at z 67.
    /// </summary>
    public void HuanZhuan(byte zhuan)
    {
        if (zhuan == 0)
        {
            if (this.bianhao == 0)
            {
                this.Allcoin.transform.localPosition = new Vector3(0f, 10f, 304f);
                this.Playcoin.transform.localPosition = new Vector3(0f, 10f, 323f);
            }
            else if (this.bianhao == 2)
            {
                this.Allcoin.transform.localPosition = new Vector3(0f, 10f, 680f);
                this.Playcoin.transform.localPosition = new Vector3(0f, 10f, 680f);
            }
        }
        else if (this.bianhao == 0)
        {
            this.Allcoin.transform.localPosition = new Vector3(0f, 10f, 42f);
            this.Playcoin.transform.localPosition = new Vector3(0f, 10f, 67f);
        }
        else if (this.bianhao == 2)
        {
            this.Allcoin.transform.localPosition = new Vector3(0f, 10f, 400f);
            this.Playcoin.transform.localPosition = new Vector3(0f, 10f, 420f);
        }
    }

    /// <summary>
    /// Resets counters and texts and hides face; the playcoin reset matters because updateplayCoin
    /// accumulates for nonzero bianhao.
    /// </summary>
    public void init()
    {
        this.playcoin = 0L;
        this.allcoin = 0L;
        this.Allcoin.text = string.Empty;
        this.Playcoin.text = string.Empty;
        this.Diannum.text = string.Empty;
        this.face.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows face, then plays the clip named "baozi" on the legacy Animation component of Playanim.
    /// </summary>
    public void PlayAnim()
    {
        this.face.gameObject.SetActive(true);
        this.Playanim.animation.Play("baozi");
    }

    public void Show(string diannum)
    {
        this.Diannum.text = diannum;
        // Strings are compared by value, so only the two result texts from bdx_GameString trigger
        // the animation.
        if ((diannum == bdx_GameString.cnString.Sf_baozi) || (diannum == bdx_GameString.cnString.Sf_tiangang))
        {
            this.PlayAnim();
        }
    }

    /// <summary>
    /// Stores the total and picks a text layout. If playcoin is above 0, or bianhao is 0, Allcoin
    /// gets a leading "/" and Playcoin is rewritten. Example: playcoin 300 and ACoin 1200 give
    /// "/1200" and "300". With playcoin 0 and bianhao 1, Allcoin shows plain "1200" and Playcoin is
    /// left untouched.
    /// </summary>
    public void updateallCoin(long ACoin)
    {
        this.allcoin = ACoin;
        this.Allcoin.text = this.allcoin.ToString();
        if (this.playcoin > 0L)
        {
            this.Allcoin.text = "/" + this.allcoin.ToString();
            this.Playcoin.text = this.playcoin.ToString();
        }
        else if (this.bianhao == 0)
        {
            this.Allcoin.text = "/" + this.allcoin.ToString();
            this.Playcoin.text = this.playcoin.ToString();
        }
    }

    /// <summary>
    /// bianhao 0 replaces the amount; any other value adds to it. Example: bianhao 1, calls with
    /// 100 then 50 give 150. A total of zero or below blanks the label rather than showing a
    /// number.
    /// </summary>
    public void updateplayCoin(long PCoin)
    {
        if (this.bianhao != 0)
        {
            this.playcoin += PCoin;
        }
        else
        {
            this.playcoin = PCoin;
        }
        if (this.playcoin > 0L)
        {
            this.Playcoin.text = this.playcoin.ToString();
        }
        else
        {
            this.Playcoin.text = string.Empty;
        }
    }
}

/// <summary>
/// Singleton sound player. targets is indexed by casting bdx_SoundType to int, so its order must
/// match that enum; index 5 is used directly for per-player voice clips.
/// </summary>
public class bdx_SoundHelper : MonoBehaviour
{
    /// <summary>
    /// Cache of clip variants keyed "1_&lt;soundIdx&gt;_0_&lt;name&gt;", filled on first play; a
    /// failed load is not stored, so the load is retried on the next request.
    /// </summary>
    private Dictionary<string, AudioClip[]> AllPlayerSound = new Dictionary<string, AudioClip[]>();
    /// <summary>
    /// Single-clip cache, keyed by sound type plus name for PlaySound and by "2_" plus name for
    /// PlayChatSound.
    /// </summary>
    private Dictionary<string, AudioClip> AllAudio = new Dictionary<string, AudioClip>();
    private bool backsoundenable = true;
    private float currBackSoundVal = 0.5f;
    /// <summary>
    /// When true, clips come from SoundAssetBundle instead of Resources under "sound/".
    /// </summary>
    private bool IsLoadSoundMode;
    private bool otherSoundenable = true;
    private AssetBundle SoundAssetBundle;
    private static bdx_SoundHelper self = null;
    public AudioSource[] targets;

    /// <summary>
    /// Enabling restarts "back1" on the background source even if it was already enabled; disabling
    /// stops that source. Background plays regardless of OtherSoundEnable.
    /// </summary>
    public bool BackSoundEnable
    {
        get
        {
            return this.backsoundenable;
        }
        set
        {
            this.backsoundenable = value;
            if (this.backsoundenable)
            {
                this.PlaySound("back1", bdx_SoundType.backSound);
            }
            else
            {
                this.targets[(int) bdx_SoundType.backSound].Stop();
            }
        }
    }

    /// <summary>
    /// Only a flag; the play methods read it before playing anything other than background.
    /// </summary>
    public bool OtherSoundEnable
    {
        get
        {
            return this.otherSoundenable;
        }
        set
        {
            this.otherSoundenable = value;
        }
    }

    /// <summary>
    /// Loads numbered variants path_1, path_2 and so on up to path_4, stopping at the first one
    /// missing. So a missing path_1 yields an empty array. Null is returned only in bundle mode
    /// before the bundle has arrived.
    /// </summary>
    private UnityEngine.Object[] LoadAllResSound(string path, System.Type type)
    {
        if (this.IsLoadSoundMode && (this.SoundAssetBundle == null))
        {
            return null;
        }
        string numberedPath = string.Empty;
        UnityEngine.Object target = null;
        List<UnityEngine.Object> list = new List<UnityEngine.Object>();
        for (int i = 1; i < 5; i++)
        {
            numberedPath = path + "_" + i.ToString();
            target = this.LoadResSound(numberedPath);
            if (target != null)
            {
                list.Add(target);
            }
            else
            {
                break;
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// In bundle mode, returns null until LoadSoundRes has stored a bundle; otherwise loads from
    /// Resources with the "sound/" prefix.
    /// </summary>
    private UnityEngine.Object LoadResSound(string path)
    {
        if (this.IsLoadSoundMode)
        {
            if (this.SoundAssetBundle != null)
            {
                return this.SoundAssetBundle.Load(path);
            }
            return null;
        }
        return Resources.Load("sound/" + path);
    }

    /// <summary>
    /// Removes both MessageLogic handlers so a cleared game stops routing sound settings to this
    /// instance.
    /// </summary>
    private void MessageLogic_event_ClearGame()
    {
        MessageLogic.event_SetSound -= new Event_SetSound(this.MessageLogic_event_SetSound);
        MessageLogic.event_ClearGame -= new Event_Function(this.MessageLogic_event_ClearGame);
    }

    /// <summary>
    /// type 1 sets non-background sounds and type 2 the background; other types are ignored. The
    /// volume is applied even when switching off. BackSoundEnable is assigned only on change,
    /// because its setter restarts the music.
    /// </summary>
    private void MessageLogic_event_SetSound(int type, bool On_Off, float value)
    {
        if (type == 1)
        {
            if (this.OtherSoundEnable != On_Off)
            {
                this.OtherSoundEnable = On_Off;
            }
            this.SetSoundVal(false, value);
        }
        else if (type == 2)
        {
            if (this.BackSoundEnable != On_Off)
            {
                this.BackSoundEnable = On_Off;
            }
            this.SetSoundVal(true, value);
        }
    }

    /// <summary>
    /// Card values above 0x2b are ignored. A variant is chosen by Random.Range(0, 100), which
    /// yields 0–99, modulo the variant count. Example: 3 variants and a roll of 58 give index 1.
    /// Playing on targets[5] cuts off any voice clip already on it.
    /// </summary>
    public void playDapaiSound(byte pai, int soundIdx)
    {
        if (!this.otherSoundenable || (pai > 0x2b))
        {
            return;
        }
        string path = "1_" + soundIdx.ToString() + "_0_" + pai.ToString();
        if (!this.AllPlayerSound.ContainsKey(path))
        {
            UnityEngine.Object[] list = this.LoadAllResSound(path, typeof(AudioClip));
            if ((list != null) && (list.Length > 0))
            {
                AudioClip[] clipArray = new AudioClip[list.Length];
                for (int j = 0; j < list.Length; j++)
                {
                    clipArray[j] = (AudioClip) list[j];
                }
                this.AllPlayerSound.Add(path, clipArray);
            }
        }
        if (this.AllPlayerSound.ContainsKey(path) && (this.AllPlayerSound[path] != null))
        {
            int index = this.AllPlayerSound[path].Length - 1;
            if (index > -1)
            {
                index = UnityEngine.Random.Range(0, 100) % this.AllPlayerSound[path].Length;
            }
            if (this.AllPlayerSound[path][index] != null)
            {
                this.targets[5].clip = this.AllPlayerSound[path][index];
                this.targets[5].Play();
            }
        }
    }

    /// <summary>
    /// Same load, cache and random-variant steps as playDapaiSound, keyed by an operation name
    /// instead of a card value.
    /// </summary>
    public void playOperSound(string name, int soundIdx)
    {
        if (this.otherSoundenable)
        {
            string path = "1_" + soundIdx.ToString() + "_0_" + name;
            if (!this.AllPlayerSound.ContainsKey(path))
            {
                UnityEngine.Object[] list = this.LoadAllResSound(path, typeof(AudioClip));
                if ((list != null) && (list.Length > 0))
                {
                    AudioClip[] clipArray = new AudioClip[list.Length];
                    for (int j = 0; j < list.Length; j++)
                    {
                        clipArray[j] = (AudioClip) list[j];
                    }
                    this.AllPlayerSound.Add(path, clipArray);
                }
            }
            if (this.AllPlayerSound.ContainsKey(path) && (this.AllPlayerSound[path] != null))
            {
                int index = this.AllPlayerSound[path].Length - 1;
                if (index > -1)
                {
                    index = UnityEngine.Random.Range(0, 100) % this.AllPlayerSound[path].Length;
                }
                if (this.AllPlayerSound[path][index] != null)
                {
                    this.targets[5].clip = this.AllPlayerSound[path][index];
                    this.targets[5].Play();
                }
            }
        }
    }

    public void PlaySound(string name, bdx_SoundType stype)
    {
        this.PlaySound(name, stype, null);
    }

    /// <summary>
    /// The loop flag stays set on that source for every later clip played on it.
    /// </summary>
    public void PlaySound(string name, bdx_SoundType stype, bool isloop)
    {
        this.targets[(int) stype].loop = isloop;
        this.PlaySound(name, stype, null);
    }

    /// <summary>
    /// The cache key includes the sound type, but loading uses only the name, so one file can be
    /// cached under several keys. A non-null parent reparents the AudioSource to it at zero offset,
    /// and it stays there afterwards.
    /// </summary>
    public void PlaySound(string name, bdx_SoundType stype, Transform parent)
    {
        string key = stype.ToString() + name;
        if (this.otherSoundenable || (stype == bdx_SoundType.backSound))
        {
            if (!this.AllAudio.ContainsKey(key))
            {
                UnityEngine.Object clip = this.LoadResSound(name);
                if (clip != null)
                {
                    this.AllAudio.Add(key, (AudioClip) clip);
                }
            }
            if (parent != null)
            {
                this.targets[(int) stype].transform.parent = parent;
                this.targets[(int) stype].transform.localPosition = Vector3.zero;
            }
            if (this.AllAudio.ContainsKey(key) && (this.AllAudio[key] != null))
            {
                this.targets[(int) stype].clip = this.AllAudio[key];
                this.targets[(int) stype].Play();
            }
        }
    }

    /// <summary>
    /// Both the cache key and the loaded file name are "2_" plus name; stype chooses only the
    /// AudioSource and whether the play is allowed.
    /// </summary>
    public void PlayChatSound(string name, bdx_SoundType stype, Transform parent)
    {
        string key = "2_" + name;
        if (this.otherSoundenable || (stype == bdx_SoundType.backSound))
        {
            if (!this.AllAudio.ContainsKey(key))
            {
                UnityEngine.Object clip = this.LoadResSound(key);
                if (clip != null)
                {
                    this.AllAudio.Add(key, (AudioClip) clip);
                }
            }
            if (parent != null)
            {
                this.targets[(int) stype].transform.parent = parent;
                this.targets[(int) stype].transform.localPosition = Vector3.zero;
            }
            if (this.AllAudio.ContainsKey(key) && (this.AllAudio[key] != null))
            {
                this.targets[(int) stype].clip = this.AllAudio[key];
                this.targets[(int) stype].Play();
            }
        }
    }

    /// <summary>
    /// The target volume is capped at the last background volume set, whatever channel st is.
    /// Example: currBackSoundVal 0.5 and val 0.8 fade to 0.5.
    /// </summary>
    public void SetSmoothSound(bdx_SoundType st, float val, int count)
    {
        if (this.currBackSoundVal < val)
        {
            val = this.currBackSoundVal;
        }
        base.StartCoroutine(this.setSmoothsound(st, val, count));
    }

    /// <summary>
    /// Linear fade over count frames. Example: volume 0.2, target 0.5, count 3 adds 0.1 on each of
    /// three frames. For count 0 or below, the loop never runs and the volume is unchanged.
    /// </summary>
    private System.Collections.IEnumerator setSmoothsound(bdx_SoundType st, float val, int count)
    {
        float volume = this.targets[(int) st].volume;
        float step = (val - volume) / count;
        while (count-- > 0)
        {
            this.targets[(int) st].volume += step;
            yield return null;
        }
    }

    /// <summary>
    /// Sets the global listener volume, clamped to 0–1.
    /// </summary>
    public void SetSoundVal(float val)
    {
        AudioListener.volume = Mathf.Clamp01(val);
    }

    /// <summary>
    /// The background branch stores the raw value in currBackSoundVal but clamps the source volume.
    /// The other branch sets every source except the background one.
    /// </summary>
    public void SetSoundVal(bool isBack, float val)
    {
        if (isBack)
        {
            this.currBackSoundVal = val;
            this.targets[(int) bdx_SoundType.backSound].volume = Mathf.Clamp01(val);
        }
        else
        {
            for (int i = 0; i < this.targets.Length; i++)
            {
                if (i != (int) bdx_SoundType.backSound)
                {
                    this.targets[i].volume = Mathf.Clamp01(val);
                }
            }
        }
    }

    public void StopSound(bdx_SoundType stype)
    {
        this.targets[(int) stype].Stop();
    }

    private void StartLoadSoundRes(string soundURL)
    {
        base.StartCoroutine(this.LoadSoundRes(soundURL));
    }

    /// <summary>
    /// Whether or not the download succeeds, BackSoundEnable is reassigned to start the background
    /// music. After a failure the bundle stays null, so bundle-mode loads return null and nothing
    /// plays.
    /// </summary>
    private System.Collections.IEnumerator LoadSoundRes(string soundURL)
    {
        WWW www = new WWW(soundURL);
        yield return www;
        if (www.error == null)
        {
            this.SoundAssetBundle = www.assetBundle;
        }
        this.BackSoundEnable = this.backsoundenable;
    }

    /// <summary>
    /// The first instance becomes Self. The Windows web player and the editor always use Resources;
    /// otherwise the music starts now or once the bundle download finishes.
    /// </summary>
    private void Start()
    {
        if (self == null)
        {
            self = this;
        }
        if ((Application.platform == RuntimePlatform.WindowsWebPlayer) || (Application.platform == RuntimePlatform.WindowsEditor))
        {
            this.IsLoadSoundMode = false;
        }
        if (this.IsLoadSoundMode)
        {
            this.StartLoadSoundRes(GameConfig.SoundResPath);
        }
        else
        {
            this.BackSoundEnable = this.backsoundenable;
        }
        MessageLogic.event_SetSound += new Event_SetSound(this.MessageLogic_event_SetSound);
        MessageLogic.event_ClearGame += new Event_Function(this.MessageLogic_event_ClearGame);
    }

    public static bdx_SoundHelper Self
    {
        get
        {
            return self;
        }
    }
}

/// <summary>
/// Scripted tutorial. tech holds step objects, of which Tech_gamestep shows one at a time.
/// playTeachAni drives a fake round while the pot event handlers and Jcmousestat let the user place
/// chips on three pots.
/// </summary>
public class bdx_TeachAni : MonoBehaviour
{
    /// <summary>
    /// Keeps the Jcmousestat loop alive; set before that coroutine starts and cleared to end it.
    /// </summary>
    private bool daijishi;
    private bdx_Pot Pot;
    /// <summary>
    /// Running totals for pots 1 to 3, indexed by potbiaohao minus 1.
    /// </summary>
    private long[] potallcoin = new long[3];
    /// <summary>
    /// Amount added to each pot per simulated second; it doubles on every pass.
    /// </summary>
    private long pot_0 = 10L;
    private bool Mousedown;
    private float mousedowntime;
    public Transform[] tech;
    /// <summary>
    /// Simulated remaining amount, shown at display index 0 and reduced by three pot amounts per
    /// pass.
    /// </summary>
    private long zhunagcoin = 10000000L;

    private void Start()
    {
        MessageLogic.event_LoginGame += new Event_LoginGame(this.MessageLogic_event_LoginGame);
        MessageLogic.event_ClearGame += new Event_Function(this.MessageLogic_event_ClearGame);
        this.Hide();
    }

    /// <summary>
    /// Leaves the tutorial: hides its steps, re-enables the hall camera and its first
    /// MonoBehaviour, and shows the "roomList" window.
    /// </summary>
    private void begin_game()
    {
        this.Hide();
        UIHall.static_hallUICamera.enabled = true;
        UIHall.static_hallUICamera.gameObject.GetComponent<MonoBehaviour>().enabled = true;
        UIWindows.SetWindowsVisible("roomList", true);
    }

    /// <summary>
    /// The coroutine is started before Hide; Hide only deactivates the step objects, so the
    /// coroutine still runs.
    /// </summary>
    private void begin_tech()
    {
        base.StartCoroutine(this.playTeachAni());
        this.Hide();
    }

    /// <summary>
    /// Repeats the click action while the button is held over a pot. After more than 0.2 s of
    /// holding it places a chip every 0.2 s, and it needs both a chosen chip (CM) and a hovered
    /// Pot. Example: a press at t=1.0 gives the first repeat at about t=1.2. Otherwise it polls
    /// once per frame.
    /// </summary>
    private System.Collections.IEnumerator Jcmousestat()
    {
        float passtime = 0f;
        while (this.daijishi)
        {
            if (this.Mousedown)
            {
                passtime = Time.time - this.mousedowntime;
                if ((passtime > 0.2f) && (bdx_GameRun.Self.CM != null) && (this.Pot != null))
                {
                    this.potallcoin[this.Pot.potbiaohao - 1] += bdx_GameRun.Self.CM.val;
                    bdx_ShowXiazu.Self.Leftcoin(this.Pot.potbiaohao, bdx_GameRun.Self.CM.val);
                    bdx_ShowXiazu.Self.Allcoin(this.Pot.potbiaohao, this.potallcoin[this.Pot.potbiaohao - 1]);
                    bdx_ShowXiazu.Self.Leftcoin(0, this.zhunagcoin);
                    bdx_CMhelper.Self.playcm(this.Pot.potbiaohao, bdx_GameRun.Self.CM.cmbianhao);
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    yield return null;
                }
            }
            else
            {
                yield return null;
            }
        }
    }

    private void Show_begame()
    {
        // Step 5 means tech needs at least six entries.
        this.Tech_gamestep(5);
    }

    /// <summary>
    /// index must be within tech. Every step is hidden first, so exactly one shows afterwards.
    /// </summary>
    private void Tech_gamestep(byte index)
    {
        foreach (Transform transform in this.tech)
        {
            transform.gameObject.SetActive(false);
        }
        this.tech[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts a 20 s countdown bar at full length and shows the simulated remaining amount.
    /// </summary>
    private void daojishi()
    {
        bdx_UIbuttHelper.Self.Showtishi();
        bdx_UIDaojishi.Self.ShowOper(20f, 20f);
        bdx_ShowXiazu.Self.Allcoin(0, this.zhunagcoin);
    }

    /// <summary>
    /// Unlike begin_game, this re-enables the hall camera without opening the room list.
    /// </summary>
    private void gameteach_skip()
    {
        foreach (Transform transform in this.tech)
        {
            transform.gameObject.SetActive(false);
        }
        UIHall.static_hallUICamera.enabled = true;
        UIHall.static_hallUICamera.gameObject.GetComponent<MonoBehaviour>().enabled = true;
    }

    private void Hide()
    {
        foreach (Transform transform in this.tech)
        {
            transform.gameObject.SetActive(false);
        }
    }

    private void MessageLogic_event_ClearGame()
    {
        MessageLogic.event_LoginGame -= new Event_LoginGame(this.MessageLogic_event_LoginGame);
        MessageLogic.event_ClearGame -= new Event_Function(this.MessageLogic_event_ClearGame);
    }

    private void MessageLogic_event_LoginGame(int ret, Player p)
    {
    }

    /// <summary>
    /// Timeline. Shanzhaun sets up the table; after 6 s step 1 shows. The coroutine then waits
    /// until a chip is chosen and hooks the pot events. Step 2 starts the hold loop and the
    /// countdown, then about 16 seconds of simulated chips follow. Step 3 shows; after 3 s the
    /// events are unhooked and holding stops. After 2 s cards are revealed, after 8 s scores are
    /// settled, and after 5 s step 4 shows and the game state is reset.
    /// </summary>
    private System.Collections.IEnumerator playTeachAni()
    {
        List<byte>[] xiazupai;
        List<long>[] playallpotzj;
        List<long>[] allpotzj;
        this.Shanzhaun();
        yield return new WaitForSeconds(6f);
        this.Tech_gamestep(1);
        while (bdx_GameRun.Self.CM == null)
        {
            yield return null;
        }
        bdx_Pot.PotClick += new bdx_PotEvents(this.Tech_Pot_caiClick);
        bdx_Pot.PotMouseUp += new bdx_PotEvents(this.Tech_Pot_caiMouseUp);
        bdx_Pot.PotMouseIn += new bdx_PotEvents(this.Tech_Pot_caiMouseIn);
        bdx_Pot.PotMouseOut += new bdx_PotEvents(this.Tech_Pot_caiMouseOut);
        this.Tech_gamestep(2);
        this.daijishi = true;
        base.StartCoroutine(this.Jcmousestat());
        this.daojishi();
        float starttime = Time.time;
        float passtime = 0f;
        // passtime is refreshed after the check, so the loop makes one more pass after 15 s have
        // gone by. That is about sixteen one-second passes.
        while (passtime < 15f)
        {
            passtime = Time.time - starttime;
            // Example from the start values: the first pass subtracts 30 and adds 20 to each pot.
            // The second subtracts 60 and adds 40, so both amounts double every second.
            this.zhunagcoin -= this.pot_0 * 3L;
            this.pot_0 += this.pot_0;
            this.potallcoin[0] += this.pot_0;
            this.potallcoin[1] += this.pot_0;
            this.potallcoin[2] += this.pot_0;
            List<long> pot = new List<long>();
            pot.Add(this.potallcoin[0]);
            pot.Add(this.potallcoin[1]);
            pot.Add(this.potallcoin[2]);
            bdx_GameRun.Self.G_xaizuupdate(1, this.zhunagcoin, pot);
            yield return new WaitForSeconds(1f);
        }
        this.Hide();
        this.Tech_gamestep(3);
        yield return new WaitForSeconds(3f);
        bdx_Pot.PotClick -= new bdx_PotEvents(this.Tech_Pot_caiClick);
        bdx_Pot.PotMouseUp -= new bdx_PotEvents(this.Tech_Pot_caiMouseUp);
        bdx_Pot.PotMouseIn -= new bdx_PotEvents(this.Tech_Pot_caiMouseIn);
        bdx_Pot.PotMouseOut -= new bdx_PotEvents(this.Tech_Pot_caiMouseOut);
        this.daijishi = false;
        yield return new WaitForSeconds(2f);
        this.Hide();
        // Four card lists of two bytes each, passed to G_fanpai as fixed tutorial data.
        xiazupai = new List<byte>[4];
        for (int i = 0; i < 4; i++)
        {
            xiazupai[i] = new List<byte>();
        }
        xiazupai[0].Add(0x20);
        xiazupai[0].Add(0x21);
        xiazupai[1].Add(0x23);
        xiazupai[1].Add(0x24);
        xiazupai[2].Add(0x27);
        xiazupai[2].Add(0x26);
        xiazupai[3].Add(0x26);
        xiazupai[3].Add(0x20);
        bdx_GameRun.Self.G_fanpai(xiazupai);
        yield return new WaitForSeconds(8f);
        byte potnum = 3;
        // Each pot row holds 2 followed by that pot's total twice; each player row holds 1, 0, 0.
        // Both are handed to G_suangfen.
        allpotzj = new List<long>[potnum];
        for (int j = 0; j < potnum; j++)
        {
            allpotzj[j] = new List<long>();
            allpotzj[j].Add(2L);
            allpotzj[j].Add(this.potallcoin[j]);
            allpotzj[j].Add(this.potallcoin[j]);
        }
        byte playpotnum = 3;
        playallpotzj = new List<long>[playpotnum];
        for (int j = 0; j < potnum; j++)
        {
            playallpotzj[j] = new List<long>();
            playallpotzj[j].Add(1L);
            playallpotzj[j].Add(0L);
            playallpotzj[j].Add(0L);
        }
        bdx_GameRun.Self.G_suangfen(potnum, allpotzj, playallpotzj);
        yield return new WaitForSeconds(5f);
        this.Tech_gamestep(4);
        // Returns the shared game objects to their idle state; CM is cleared, so a replay waits
        // for a new chip choice.
        bdx_GameRun.Self.G_Init();
        bdx_UIbuttHelper.Self.Hide();
        bdx_Prop.Self.Hidedaoju();
        bdx_GameRun.Self.CM = null;
        bdx_CMhelper.Self.Hide();
        bdx_Zjliebiao.Self.Hide();
        bdx_JiQrenfahua.Self.QiDong = false;
        bdx_GameRun.Self.G_ZJxzhuang(0);
        yield return null;
    }

    /// <summary>
    /// Puts a locally built Player in Desk.Players[1] and sets Zhuangindex to 1. It then starts a
    /// round through G_Gamego with index 0, coin 1000000 and one info byte, 6.
    /// </summary>
    private void Shanzhaun()
    {
        Player player = new Player();
        player.m_Uid = 0x1e240;
        player.Nick = "1dao";
        player.TouX = 1;
        player.Usex = 1;
        player.Title = 0;
        player.m_Coin0 = 0x5f5e100L;
        player.m_Coin5 = 0x4e20L;
        player.m_Coin3 = 0x4b0L;
        player.m_Coin6 = 0x2710L;
        player.m_Coin7 = 100L;
        Desk.Players[1] = player;
        bdx_UIdeskbutt.Self.Hide();
        bdx_CMhelper.Self.showpot();
        bdx_GameRun.Self.Zhuangindex = 1;
        bdx_UIUserInfo.Self.ShowZjInfo();
        bdx_UIbuttHelper.Self.playcm(200000L, 1);
        byte zjindex = 0;
        long zhuangCoin = 0xf4240L;
        List<byte> dInfo = new List<byte>();
        dInfo.Add(6);
        bdx_GameRun.Self.G_Gamego(zjindex, zhuangCoin, dInfo);
    }

    /// <summary>
    /// Adds the chosen chip value to the clicked pot, refreshes both displays and plays the chip
    /// animation. The press time and state are recorded even without a chip, so Jcmousestat can
    /// repeat the action.
    /// </summary>
    private void Tech_Pot_caiClick(bdx_Pot cai)
    {
        if (bdx_GameRun.Self.CM != null)
        {
            this.potallcoin[cai.potbiaohao - 1] += bdx_GameRun.Self.CM.val;
            bdx_ShowXiazu.Self.Leftcoin(cai.potbiaohao, bdx_GameRun.Self.CM.val);
            bdx_ShowXiazu.Self.Allcoin(cai.potbiaohao, this.potallcoin[cai.potbiaohao - 1]);
            bdx_ShowXiazu.Self.Leftcoin(0, this.zhunagcoin);
            bdx_CMhelper.Self.playcm(cai.potbiaohao, bdx_GameRun.Self.CM.cmbianhao);
        }
        this.mousedowntime = Time.time;
        this.Mousedown = true;
    }

    /// <summary>
    /// The hovered pot is what Jcmousestat adds chips to.
    /// </summary>
    private void Tech_Pot_caiMouseIn(bdx_Pot cai)
    {
        this.Pot = cai;
        cai.isxuanzhong = true;
    }

    /// <summary>
    /// Clearing Pot stops repeated chips as soon as the pointer leaves, even while the button is
    /// still held.
    /// </summary>
    private void Tech_Pot_caiMouseOut(bdx_Pot cai)
    {
        this.Pot = null;
        cai.isxuanzhong = false;
    }

    private void Tech_Pot_caiMouseUp(bdx_Pot cai)
    {
        this.Mousedown = false;
    }
}

/// <summary>
/// Countdown bar shrinking from the width of cover to zero. flgAni marks a running countdown and
/// makes ShowOper ignore calls until it ends or Hide runs.
/// </summary>
public class bdx_UIDaojishi : MonoBehaviour
{
    public UISlicedSprite cover;
    private bool flgAni;
    /// <summary>
    /// Full countdown length; ShowOper replaces it with its alltime argument.
    /// </summary>
    private float ExpAniTime = 10f;
    public UISlicedSprite tiao;
    private Color scai0 = new Color(1f, 1f, 1f, 1f);
    private Color scai1 = new Color(1f, 0f, 0f, 1f);
    private static bdx_UIDaojishi self = null;
    private byte Zhuang;
    public UILabel zi;

    private void Start()
    {
        if (self == null)
        {
            self = this;
        }
        // The object is deactivated only after Self has been set, so callers can reach it and
        // ShowOper can reactivate it.
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing unless a countdown is running. Clearing flgAni makes playAni exit without its
    /// end-of-time actions.
    /// </summary>
    public void Hide()
    {
        if (this.flgAni)
        {
            base.gameObject.SetActive(false);
            this.flgAni = false;
        }
    }

    /// <summary>
    /// begTime is moved back so the bar starts at lefttime/ExpAniTime of full width. Example:
    /// ExpAniTime 20 and lefttime 8 put begTime 12 s in the past, so the bar starts at 0.4 of
    /// cover's width and reaches zero after 8 s.
    /// </summary>
    private System.Collections.IEnumerator playAni(float lefttime)
    {
        float begTime = Time.time - this.ExpAniTime + lefttime;
        float deltTime = 0f;
        float smoothval = 0f;
        while ((deltTime < this.ExpAniTime) && this.flgAni)
        {
            deltTime = Time.time - begTime;
            smoothval = deltTime / this.ExpAniTime;
            // The last frame can overshoot the full time; the width is held at zero instead of
            // going negative.
            if ((1f - smoothval) < 0f)
            {
                this.tiao.transform.localScale = new Vector3(0f, 10f, 1f);
            }
            else
            {
                this.tiao.transform.localScale = new Vector3(this.cover.transform.localScale.x * (1f - smoothval), 10f, 1f);
            }
            yield return null;
        }
        // Only a countdown that ran out ends betting and resets the pot display; one stopped by
        // Hide skips this.
        if (this.flgAni)
        {
            bdx_GameRun.Self.xiazu = false;
            bdx_ShowXiazu.Self.init(0);
            this.Hide();
        }
    }

    /// <summary>
    /// Ignored while a countdown runs. The bar sits at y -140 when Zhuang is 0 and at y 180
    /// otherwise, then starts with tm seconds left out of alltime.
    /// </summary>
    public void ShowOper(float alltime, float tm)
    {
        if (!this.flgAni)
        {
            base.gameObject.SetActive(true);
            if (this.Zhuang == 0)
            {
                base.transform.localPosition = new Vector3(0f, -140f, 0f);
            }
            else
            {
                base.transform.localPosition = new Vector3(0f, 180f, 0f);
            }
            this.flgAni = true;
            this.ExpAniTime = alltime;
            base.StartCoroutine(this.playAni(tm));
        }
    }

    /// <summary>
    /// Write-only; it takes effect at the next ShowOper.
    /// </summary>
    public byte Zhuangindex
    {
        set
        {
            this.Zhuang = value;
        }
    }

    public static bdx_UIDaojishi Self
    {
        get
        {
            return self;
        }
    }
}

/// <summary>
/// Timed tip popup. Start requires a child named "lbTip" with a UILabel.
/// </summary>
public class bdx_UIFrmTips : MonoBehaviour
{
    private static bdx_UIFrmTips self = null;
    private UILabel lbTip;

    /// <summary>
    /// Hides the tip after tm seconds unless ShowTip starts a new tip first.
    /// </summary>
    private System.Collections.IEnumerator Hide(float tm)
    {
        yield return new WaitForSeconds(tm);
        this.HideTip();
    }

    public void HideTip()
    {
        base.gameObject.SetActive(false);
    }

    private void Start()
    {
        if (self == null)
        {
            self = this;
        }
        this.lbTip = base.gameObject.transform.FindChild("lbTip").GetComponent<UILabel>();
        this.HideTip();
    }

    public void ShowTip(int type, float time)
    {
        // A new tip cancels the hiding of an earlier one.
        base.StopAllCoroutines();
        base.gameObject.SetActive(true);
        // Types 1 and 2 set fixed texts; any other type keeps the previous text.
        if (type == 1)
        {
            this.lbTip.text = bdx_GameString.cnString.Tp_paidui;
        }
        else if (type == 2)
        {
            this.lbTip.text = bdx_GameString.cnString.Tp_likai;
        }
        // A time of zero or below leaves the tip shown until HideTip is called.
        if (time > 0f)
        {
            base.StartCoroutine(this.Hide(time));
        }
    }

    public static bdx_UIFrmTips Self
    {
        get
        {
            return self;
        }
    }
}
