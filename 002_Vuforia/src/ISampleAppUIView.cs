/// <summary>
/// Contract for a view that loads, unloads, and updates from a flag.
/// </summary>
public interface ISampleAppUIView
{
	void LoadView();
	void UnLoadView();
	void UpdateUI(bool tf);
}
