/// <summary>
/// Scene identifiers valued 0 to 8, with Loading last at 8.
/// </summary>
public enum SceneType
{  
    UIScene, 
    OfficeScene,
    MarketScene,
    StreetScene,
    SewerScene,
    TrainScene,
    HouseScene,
    CityScene, 
    Loading,
}
