/*
 * Reads a stop-trigger group's time offset as a 16-bit value, high byte mData[2], low byte
 * mData[3].
 */
namespace TPMSupport {
 public class HMDataStopTrigger : HMSensorDataGroup {

   public HMDataStopTrigger(byte[] data, int startIdx) : base(data, startIdx) { }

   public override string GetType() {
      return "Stop Trigger";
   }

   public int GetTimeOffset() {
      // bytes 4, 5 -- element #4 in mData
      uint offset = (uint)(mData[2] << 8);
      // E.g. 0x00, 0x0A gives 10.
      offset += mData[3];
      return (int)offset;
   }

   public override string GetDataDescriptor() {
      uint offset = mData[2];
      offset <<= 8;
      // Same decoding as GetTimeOffset, returned as text with a microseconds unit.
      offset += mData[3];
      return offset.ToString() + " microseconds";
   }

} // public class HMDataStopTrigger : HMSensorDataGroup
} // namespace TPMSupport
