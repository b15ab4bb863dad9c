// Stand-in for the Presage (Ogury) ads SDK: only the handler interface that the game's WHandlerImpl implements.
namespace WPresage
{
	public interface IADHandler
	{
		void OnAdNotFound();
		void OnAdFound();
		void OnAdClosed();
	}
}
