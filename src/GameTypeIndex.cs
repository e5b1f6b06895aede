/// <summary>
/// Build variants, as FileReader.m_id sets Globals.m_gameIndex (an index into socketList and
/// m_gameName). 0 to 3 are the variants the code tests by number; the roulette-only builds follow.
/// </summary>
public enum GameTypeIndex
{
    RoulleteAmerican = 4,
    RoulleteItalian = 5
}
