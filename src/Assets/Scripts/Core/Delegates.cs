/// <summary>
/// Handler signatures for menu toggles, menu presses, ended GUI animations and the kick engaging
/// the ball; AnimationType tells which GUI animation ended.
/// </summary>
public delegate void MenuToggleHandle(object sender);

public delegate void MenuItemPressed(object sender);

public delegate void GUIAnimationEnded(object sender, AnimationType animationType);

public delegate void AnimationKickBallEngaged(object sender);

public enum AnimationType {
	TargetAnimation,
	BonusTimeAnimation,
	EndOfTutorialAnimation,
	GameoverAnimation,
	GoalMissAnimation,
	KickedBoardsAnimation
}
