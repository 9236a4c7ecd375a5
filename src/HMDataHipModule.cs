namespace TPMSupport {
 using System.Text;

/// <summary>
/// This provides a method of retrieving Hip Module group type data.
/// </summary>
public class HMDataHipModule : HMSensorDataGroup {

   public HMDataHipModule(byte[] data, int startIdx) : base(data, startIdx) { }

   public override string GetType() {
      return "Hip Module";
   }

   /// <summary>
   /// Gets the TPM data. Only the first two values are filled in (and meaningful)
   /// </summary>
   /// <param name="internalBatteryCapacity">The percentage charge of the internal battery</param>
   /// <param name="externalBatteryCapacity">The percentage charge of the external battery</param>
   /// <param name="batteryChargingStatus">Represents the state of charge of the internal battery</param>
   /// <param name="powerSource">what power source the TPM is connected to</param> 
   public void GetTPMData(out byte internalBatteryCapacity, out byte externalBatteryCapacity, out byte batteryChargingStatus,
      out byte powerSource) {
      // Each value is one raw byte; it is not scaled here.
      internalBatteryCapacity = mData[2];
      externalBatteryCapacity = mData[3];
      batteryChargingStatus = mData[4];
      powerSource = mData[5];
   }

   public override string GetDataDescriptor() {
      int intBattCap = mData[2];
      int extBattCap = mData[3];
      int battStatus = mData[4];
      int powerSource = mData[5];
      StringBuilder sb = new StringBuilder();
      sb.AppendFormat("IntBattCap={0}, ExtBattCap={1}, ChargeStatus={2}, PwrSource={3}",
         intBattCap, extBattCap, battStatus, powerSource);
      int chCounter = 1;
      // Length-prefixed channels start at byte 7, the same layout as the sensor packets.
      for (int i = 7; i < Length; i += mData[i] + 1) {
         int dataLength = mData[i];
         sb.AppendFormat(", ch{0} length={1}", chCounter, dataLength);
         chCounter++;
      }
      return sb.ToString();
   }

   /// <summary>
    /// Returns the byte array for data packet
    /// Modification made to use for reading error flag 
    /// mData[8] is the error flags
    /// </summary>
    /// <returns></returns>
   public byte[] GetData()
    {
        // Returns the internal buffer itself, so changes made by the caller affect this object.
        return mData;
    }

} // public class HMDataHipModule : HMSensorDataGroup
} // namespace TPMSupport
