/// <summary>
/// Baccarat's play scheme panel: the chip row that TDPlaySchemeScript builds (PlaySchemeUpdate),
/// under the name BaccaratLevelSelector looks it up by.
/// </summary>
public class BaccaratPlaySchemeScript : TDPlaySchemeScript
{
}
