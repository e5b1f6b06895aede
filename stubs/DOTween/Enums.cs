// Stands in for the tween library's enums and delegates: LoopType, Ease, RotateMode, LogBehaviour,
// TweenCallback, DOGetter and DOSetter.
namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        Linear,
        InOutCubic,
        InOutQuart,
        InBounce
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum LogBehaviour
    {
        Default,
        ErrorsOnly
    }

    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
