/// <summary>
/// The history panel under the name most games give it; HistoryTalmetec does the work and
/// m_history is the instance it sets in Start.
/// </summary>
public class History : HistoryTalmetec
{
    public static HistoryTalmetec m_history { get { return kj_history; } }
}
