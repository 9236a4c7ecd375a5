/*
 * Labels a sensor data group as GPS and hands back its stored bytes without decoding them.
 */
namespace TPMSupport {
 public class HMDataGPS : HMSensorDataGroup {

        public HMDataGPS(byte[] data, int startIdx) : base(data, startIdx) { }
        
        public override string GetType() {
            return "GPS";
        }

        public byte[] GetData()
        {
            // Returns the stored array itself, not a copy.
            return mData;
        }
        
        
} // public class HMDataGPS : HMSensorDataGroup
} // namespace TPMSupport
