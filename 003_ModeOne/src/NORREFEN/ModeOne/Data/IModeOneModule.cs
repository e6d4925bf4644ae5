namespace NORREFEN.ModeOne.Data
{
	/// <summary>
	/// A module (plug-in) the main window loads from its plug-in folder, initialises with itself
	/// and unregisters when it closes.
	/// </summary>
	public interface IModeOneModule
	{
		string Name { get; }

		void Initialize(IModeOneMain main);

		void Unregister();
	}
}
