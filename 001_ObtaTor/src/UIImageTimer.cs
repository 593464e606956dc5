/// <summary>
/// Declares state for a timer driving an Image: total and elapsed time, update and pause flags, and
/// an OnTimerUp event. Every method body shown is empty.
/// </summary>
public class UIImageTimer : UnityEngine.MonoBehaviour
{
	private void Start()
	{
		
	}
	
	public void InitTimer(float seconds)
	{
		
	}
	
	private void Update()
	{
		
	}
	
	private void UpdateImage()
	{
		
	}
	
	public void Pause()
	{
		
	}
	
	public void Resume()
	{
		
	}
	
	public UnityEngine.Events.UnityEvent OnTimerUp;
	
	private UnityEngine.UI.Image img;
	
	private float totalTime;
	
	private float time;
	
	private bool updating;
	
	private bool paused;
}
