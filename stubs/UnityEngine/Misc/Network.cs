// Stands in for the engine's Ping (an ICMP echo; isDone once a reply came) and WWW (held in a field only).
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public sealed class Ping
    {
        volatile bool m_Done;

        public Ping(string address)
        {
            System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
            try
            {
                ping.SendPingAsync(address, 10000).ContinueWith(t =>
                {
                    m_Done = t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && t.Result.Status == IPStatus.Success;
                    ping.Dispose();
                });
            }
            catch (System.Exception)
            {
                ping.Dispose();
            }
        }

        public bool isDone { get { return m_Done; } }
    }

    public class WWW
    {
    }
}
