namespace TPMSupport {
 public class HMDataRfDiagnostic : HMSensorDataGroup {

   public HMDataRfDiagnostic(byte[] data, int startIdx) : base(data, startIdx) { }

   public override string GetType() {
      return "RF Diagnostic";
   }

   /// <summary>
   /// Sixteen big-endian 16-bit words, one per sensor slot; each pair of bits is counted, giving 0
   /// to 2 for each of 8 entries, so the result holds 128 values.
   /// </summary>
   public int[] GetData() {
      int[] vals = new int[TPM.SENSORS_PER_PAN * 8];
      for (int byteNum = 0; byteNum < TPM.SENSORS_PER_PAN; byteNum++) {
         ushort sensorVal = mData[2 + byteNum * 2];
         sensorVal <<= 8;
         sensorVal += mData[3 + byteNum * 2];
         // each 2 bytes represent an 8-sensor bitmask
         for (byte i = 0; i < 8; i++) {
            int x = 0;
            if (TPMUtilities.IsBitSet((byte)(2 * i), sensorVal)) x++;
            if (TPMUtilities.IsBitSet((byte)(2 * i + 1), sensorVal)) x++;
            vals[byteNum * 8 + i] = x;
         }
      }
      return vals;
   }

   /// <summary>
   /// Returns true if a full frame has been received for the specified sensor
   /// </summary>
   /// <param name="sensor">The number of the sensor between 1 and 15</param>
   public bool GotFrame(int sensor) {
      // Words are indexed from zero, so sensor n reads bytes 2 + 2n and 3 + 2n; n must be 15 or
      // less.
      ushort sensorVal = mData[2 + sensor * 2];
      sensorVal <<= 8;
      sensorVal += mData[3 + sensor * 2];
      bool gotLower = false;
      bool gotUpper = false;
      // Only the low 8 bits are checked: true needs at least one even and one odd bit set among
      // them.
      for (byte i = 0; i < 4; i++) {
         gotLower = gotLower || TPMUtilities.IsBitSet((byte)(2 * i), sensorVal);
         gotUpper = gotUpper || TPMUtilities.IsBitSet((byte)(2 * i + 1), sensorVal);
      }
      return gotLower && gotUpper;
   }

   public override string GetDataDescriptor() {
      string s = "";
      for (int byteNum = 0; byteNum < TPM.SENSORS_PER_PAN; byteNum++) {
         s += "#" + (byteNum + 1) + ":";
         ushort sensorVal = mData[2 + byteNum * 2];
         sensorVal <<= 8;
         sensorVal += mData[3 + byteNum * 2];
         // each 2 bytes represent an 8-sensor bitmask
         for (byte i=8; i > 0; i--) {
            int x = 0;
            if (TPMUtilities.IsBitSet((byte)((2 * i) - 1), sensorVal)) x++;
            if (TPMUtilities.IsBitSet((byte)((2 * i) - 2), sensorVal)) x++;
            s += x;
         }
         s += ", ";
      }

      return s;
   }
   
   
} // public class HMDataRfDiagnostic : HMSensorDataGroup
} // namespace TPMSupport
