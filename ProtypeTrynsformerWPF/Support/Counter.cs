/*
 * Hands out sequential integer IDs starting at zero and logs each one; ResetCounter sets the
 * sequence back so the next GetId returns 0 again.
 */
namespace ProtypeTrynsformerWPF.Support
{
    class Counter
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        int count = 0;
        public int GetId()
        {
            log.Info("Returning ID: " + count);
            int id = count;
            count = count + 1;
            return id;
        }
        public void ResetCounter()
        {
            log.Info("Reseting ID counter");
            count = 0;
        }
    }
}
