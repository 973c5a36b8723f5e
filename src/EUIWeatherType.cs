/// <summary>
/// Button position parity with alias names, and whether an object is the player's or the enemy's
/// army or hero.
/// </summary>
public enum EBtnPosType
{
    eOdd = 0,
    eEven,
    oddType = eOdd,
    evenType = eEven,
}

public enum EOtherGoType
{
    ePlayerArmy = 0,
    eEnemyArmy = 1,
    ePlayerHero = 2,
    eEnemyHero = 3
}
