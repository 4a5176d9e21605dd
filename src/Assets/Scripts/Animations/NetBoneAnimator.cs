/*
 * Singleton that plays the net's single named clip on AnimateNet; OnInit has nothing to set up.
 */
using Base;

public class NetBoneAnimator : SingletonBehaviour<NetBoneAnimator> {

    #region Configuration

    const string NET_ANIMATION = "Take 001";

    #endregion

    #region Methods

    protected override void OnInit () { }

    public void AnimateNet() {
        animation.Play(NET_ANIMATION);
    }

    #endregion
}
