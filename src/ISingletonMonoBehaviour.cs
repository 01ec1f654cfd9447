/// <summary>
/// Internal interface letting an object report whether it is the singleton instance.
/// </summary>
interface ISingletonMonoBehaviour
{
	bool isSingletonObject { get; }
}
