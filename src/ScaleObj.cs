/*
 * At Start, runs one iTween scale tween on X and Y with the configured time, delay, easing and
 * loop; Z is left as it is.
 */
using UnityEngine;

public class ScaleObj : MonoBehaviour
{
    public float _xx;
    public float _yy;
    public float _time;
    public float _delay;
    public iTween.EaseType _easetype;
    public iTween.LoopType _looptype;

    void Start()
    {
         iTween.ScaleTo(gameObject, iTween.Hash("x", _xx, "y", _yy, "time", _time, "delay", _delay, "easetype", _easetype, "looptype", _looptype));
    }

    void Update()
    {
        
    }
}
