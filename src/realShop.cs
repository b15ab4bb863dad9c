/// <summary>
/// Empty MonoBehaviour: both Start and Update have no body.
/// </summary>
public class realShop : UnityEngine.MonoBehaviour
{
	public void Start()
	{
	}

	public void Update()
	{
	}
}
