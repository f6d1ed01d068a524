/*
 * Looks up an animation clip by exact name on an Animator's runtime controller and returns its
 * length in seconds. Every failure case returns 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatorTools : UnityInstanceBase<AnimatorTools>
{

    protected override void Awake()
    {
        base.Awake();
    }

    //获取动画时间
    public float GetClipLength(Animator animator,string clip)
    {

        // A null animator, a null controller, or a null or empty name gives 0 without touching the
        // controller.
        if (null == animator || string.IsNullOrEmpty(clip) || null == animator.runtimeAnimatorController)
        {
            return 0f;
        }

        RuntimeAnimatorController ac = animator.runtimeAnimatorController;

        AnimationClip[] tAnimationClips = ac.animationClips;
        if (null == tAnimationClips || tAnimationClips.Length <= 0)
        {
            return 0f;

        }
        AnimationClip tAnimationClip;
        for (int tCounter = 0, tLen = tAnimationClips.Length; tCounter < tLen; tCounter++)
        {
            tAnimationClip = ac.animationClips[tCounter];
            // The first clip whose name matches exactly wins. With no match the loop ends and 0 is
            // returned, so a missing clip looks the same as a zero-length one.
            if (null != tAnimationClip && tAnimationClip.name == clip)
            {
                return tAnimationClip.length;
            }
        }
        return 0f;
    }


}
