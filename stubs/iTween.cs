// Stand-in for the iTween tween library, which no registry serves: ScaleTo, MoveTo and FadeTo bring the
// object's scale, position or alpha to the target after "delay" over "time", linearly, then send
// "oncomplete" with "oncompleteparams" to "oncompletetarget" (else the object). easeType is accepted.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        /// <summary>
        /// iTween has many ease types, but this stub holds only easeOutElastic, and no ease type
        /// changes the linear curve.
        /// </summary>
        easeOutElastic,
    }

    string _sKind;
    Hashtable _args;
    float _fElapsed;
    bool _bStarted;
    Vector3 _vecFrom;
    Vector3 _vecTo;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable ht = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            ht[args[i]] = args[i + 1];
        return ht;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        launch(target, "scale", args);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        launch(target, "position", args);
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        launch(target, "alpha", args);
    }

    static void launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._sKind = kind;
        tween._args = args;
    }

    float number(string key, float fallback)
    {
        return _args.ContainsKey(key) ? System.Convert.ToSingle(_args[key]) : fallback;
    }

    void Update()
    {
        _fElapsed += Time.deltaTime;
        float delay = number("delay", 0.0f);
        if (_fElapsed < delay)
            return;

        // The start value is read when the delay is over.
        if (!_bStarted)
        {
            _bStarted = true;
            _vecFrom = read();
            if (_sKind == "alpha")
                _vecTo = new Vector3(number("alpha", _vecFrom.x), 0.0f, 0.0f);
            else if (_args[_sKind] is Vector3 to)
                _vecTo = to;
            else
                _vecTo = new Vector3(number("x", _vecFrom.x), number("y", _vecFrom.y), number("z", _vecFrom.z));
        }

        float time = number("time", 1.0f);
        float t = time > 0.0f ? System.Math.Min(1.0f, (_fElapsed - delay) / time) : 1.0f;
        write(_vecFrom + (_vecTo - _vecFrom) * t);
        if (t < 1.0f)
            return;

        Destroy(this);
        if (_args.ContainsKey("oncomplete"))
        {
            GameObject target = _args["oncompletetarget"] as GameObject ?? gameObject;
            target.SendMessage((string)_args["oncomplete"], _args["oncompleteparams"]);
        }
    }

    Vector3 read()
    {
        if (_sKind == "scale")
            return transform.localScale;
        if (_sKind == "position")
            return transform.position;
        // Only this object's own SpriteRenderer or Image is faded, while iTween's FadeTo also
        // fades children unless includechildren is false.
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        return new Vector3(sr ? sr.material.color.a : GetComponent<Image>().color.a, 0.0f, 0.0f);
    }

    void write(Vector3 value)
    {
        if (_sKind == "scale")
        {
            transform.localScale = value;
        }
        else if (_sKind == "position")
        {
            transform.position = value;
        }
        else if (GetComponent<SpriteRenderer>())
        {
            Color c = GetComponent<SpriteRenderer>().material.color;
            GetComponent<SpriteRenderer>().material.color = new Color(c.r, c.g, c.b, value.x);
        }
        else
        {
            Color c = GetComponent<Image>().color;
            GetComponent<Image>().color = new Color(c.r, c.g, c.b, value.x);
        }
    }
}
