// Stand-in for the iTween plug-in: moves and camera fades over scaled time, eased linear or
// easeInQuad, with ping-pong loops and an oncomplete message.
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween, kept as a component on the object that it moves (or on the fade overlay).
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInQuad
    }

    private static GameObject _FadeOverlay;
    private static float _FadeAlpha;

    private bool _IsFade;
    private Vector3 _From;
    private Vector3 _To;
    private bool _IsLocal;
    private float _Time;
    private float _Delay;
    private float _Elapsed;
    private EaseType _EaseType;
    private bool _PingPong;
    private string _OnComplete;
    private GameObject _OnCompleteTarget;
    private bool _IsDone;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Hashtable args = new Hashtable();
        args.Add("position", position);
        args.Add("time", time);
        MoveTo(target, args);
    }

    /// <summary>
    /// Moves the object to "position" (its localPosition with "islocal"); a new move stops the
    /// object's running one.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>()) running.Stop();
        bool isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        Begin(target, args, false, isLocal ? target.transform.localPosition : target.transform.position, (Vector3)args["position"], isLocal);
    }

    /// <summary>
    /// Adds the one fade overlay to the scene, or keeps the one that is there.
    /// </summary>
    public static void CameraFadeAdd()
    {
        if (_FadeOverlay == null)
        {
            _FadeOverlay = new GameObject("iTween Camera Fade");
            _FadeAlpha = 0;
        }
    }

    /// <summary>
    /// Fades the overlay from "amount" to clear.
    /// </summary>
    public static void CameraFadeFrom(Hashtable args)
    {
        Fade(args, Get(args, "amount", 1f), 0);
    }

    /// <summary>
    /// Fades the overlay from where it is to "amount".
    /// </summary>
    public static void CameraFadeTo(Hashtable args)
    {
        Fade(args, _FadeAlpha, Get(args, "amount", 1f));
    }

    private static void Fade(Hashtable args, float from, float to)
    {
        CameraFadeAdd();
        Begin(_FadeOverlay, args, true, new Vector3(from, 0, 0), new Vector3(to, 0, 0), false);
    }

    private static void Begin(GameObject target, Hashtable args, bool isFade, Vector3 from, Vector3 to, bool isLocal)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._IsFade = isFade;
        tween._From = from;
        tween._To = to;
        tween._IsLocal = isLocal;
        tween._Time = Get(args, "time", 1f);
        tween._Delay = Get(args, "delay", 0f);
        tween._EaseType = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
        tween._PingPong = "pingPong".Equals(args["loopType"]);
        tween._OnComplete = args["oncomplete"] as string;
        tween._OnCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        if (tween._Time <= 0 && tween._Delay <= 0) tween.Apply(1);
    }

    private static float Get(Hashtable args, string key, float value)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : value;
    }

    void Update()
    {
        if (_IsDone) return;
        _Elapsed += Time.deltaTime;
        if (_Elapsed < _Delay) return;
        Apply(_Time <= 0 ? 1 : System.Math.Min(1, (_Elapsed - _Delay) / _Time));
    }

    /// <summary>
    /// Puts the object at that part of the way; at the end a ping-pong turns back, else the tween
    /// ends and sends its oncomplete.
    /// </summary>
    private void Apply(float part)
    {
        Vector3 value = Vector3.Lerp(_From, _To, _EaseType == EaseType.easeInQuad ? part * part : part);
        if (_IsFade) _FadeAlpha = value.x;
        else if (_IsLocal) transform.localPosition = value;
        else transform.position = value;
        if (part < 1) return;
        if (_PingPong)
        {
            Vector3 from = _From;
            _From = _To;
            _To = from;
            _Elapsed = _Delay;
            return;
        }
        Stop();
        if (_OnComplete != null) _OnCompleteTarget.SendMessage(_OnComplete);
    }

    private void Stop()
    {
        _IsDone = true;
        Destroy(this);
    }
}
