/// <summary>
/// The tutorial's events, sent through LearnTrigger to ArrowController.
/// </summary>
public enum Trig
{
	STARTED, GENERAL, RIGHTBUTTONUSED, LEFTBUTTONUSED, JUMPBUTTONUSED, DOUBLEJUMPUSED,
	FIRSTENEMYENCOUNTERED, ENEMYDIED, END
}
