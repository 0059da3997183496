/// <summary>
/// Six states, Lock through Selected, numbered zero to five in order.
/// </summary>
public enum StatePlaneUpgrade
{
	Lock,
	Craft,
	Event,
	Sell,
	Bought,
	Selected,
}
