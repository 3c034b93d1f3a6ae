namespace Assets.Scripts.Core
{
	/// <summary>
	/// Something a button, a character or another object can run, with an optional parameter.
	/// </summary>
	public interface ICommand
	{
		void Execute(object parameter);
	}
}
