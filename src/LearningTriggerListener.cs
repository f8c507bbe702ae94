/// <summary>
/// Told of every event sent through any LearnTrigger while it is registered.
/// </summary>
public interface LearningTriggerListener
{
	void OnLearnTrigger(int number);
	void OnLearnTrigger(string details);
	void OnLearnTrigger(Trig trigger);
}
