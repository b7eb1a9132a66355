/*
 * Abstract base for handsfree devices: subclasses supply the name, address, paired state and the
 * results of pair, unpair, connect and disconnect. They can keep the last result in
 * lastPairResult, and Dispose does nothing unless overridden.
 */
using InTheHand.Net;

namespace Evvinia.Bluetooth.Handsfree
{    
    public abstract class HandsFree : IHandsFree
    {        
        public abstract string Name { get; }
        public abstract string Address { get; }

        protected HandsFreePairResult lastPairResult = null;
        public abstract HandsFreePairResult LastPairResult { get; }
        public abstract bool Paired { get; set; }
        public abstract HandsFreePairResult Pair();
        public abstract HandsFreePairResult UnPair();
        public abstract HandsFreePairResult Connect();
        public abstract HandsFreePairResult Disconnect();

        public virtual void Dispose()
        {
        }
    }
}
