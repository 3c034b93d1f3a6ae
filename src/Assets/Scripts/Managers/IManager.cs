namespace Assets.Scripts.Managers
{
	/// <summary>
	/// A manager registered by Managers: Init runs once after all are registered, FixedUpdate on
	/// every Managers update, and the application hooks on pause and quit.
	/// </summary>
	public interface IManager
	{
		void Init();
		void FixedUpdate();
		void ApplicationPause();
		void ApplicationQuit();
	}
}
