/*
 * Labels a sensor data group as TPMAcc and exposes its stored bytes undecoded.
 */
namespace TPMSupport {
 public class HMDataTPMAcc : HMSensorDataGroup {

        public HMDataTPMAcc(byte[] data, int startIdx) : base(data, startIdx) { }
        
        public override string GetType() {
            return "TPMAcc";
        }

        public byte[] GetData()
        {
            // Returns the stored array itself, not a copy.
            return mData;
        }
        
        
} // public class HMDataTPMAcc : HMSensorDataGroup
} // namespace TPMSupport
