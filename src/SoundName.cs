/// <summary>
/// Sound names valued by order: Click is 0, shots and reload are 1 to 4, R1895 through M249 are 5
/// to 17, stands are 18 to 25, and attacks are 26 to 30.
/// </summary>
public enum SoundName {
	Click,

    Shoot1,
    Shoot2,
    Shoot3,
    Reload1,

    R1895,
    EAGLE,
    P18C,
    TOMMY,
    UZI,
    mp5,
    UMP9,
    M16A4,
    SCARL,
    M416,
    AKM,
    M1014,
    M249,


    stand1,
    stand2,
    stand3,
    stand4,
    stand5,
    stand6,
    standnv,
    standdog,

    att1,
    att2,
    att3,
    att4,
    attdog,
}
