/*
 * Holds one shared ISocketClient, created on the first GetInstance call as a
 * SocketClientImplWithPomelo.
 */
using Welvavex.Base.NetWork.Impl;

namespace Welvavex.Base.NetWork
{
    public class SocketClientFactory
    {
        public SocketClientFactory()
        {

        }

        private static ISocketClient instance = null;

        public static ISocketClient GetInstance()
        {
            if (instance == null)
            {
                instance = new SocketClientImplWithPomelo();
            }
            return instance;
        }
        /// <summary>
        /// Shuts the client down and clears it so the next GetInstance builds a new one; it needs
        /// an existing instance to call Shutdown on.
        /// </summary>
        public static void ShutDown()
        {
            instance.Shutdown();
            instance = null;
        }
    }
}
