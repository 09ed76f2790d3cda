/// <summary>
/// A route point where the line comes out of a tunnel (outside) or goes back in. For the player's
/// train it keeps GameController.SkyboxCamera and raises "CameraSetSkybox" for the cameras and
/// "WeatherStatus" for the weather's sounds, particles and wipers.
/// </summary>
public class ItemWeatherZone : IRouteActivate
{
	public bool outside;

	public override void Activate(MainTrain train)
	{
		if (!train.isPlayer)
			return;
		GameController.Instance.SkyboxCamera = outside;
		EventAgregator.Invoke("CameraSetSkybox", outside);
		EventAgregator.Invoke("WeatherStatus", outside);
	}
}
