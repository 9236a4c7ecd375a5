namespace TPMSupport {
 using System;
 using System.Text;
 using System.Collections.Generic;

/// <summary>
/// Decodes one wireless sensor packet: bytes 2 to 6 hold sensor number, type, battery, signal and
/// DIO, and channel data starts at byte 7 or 8.
/// </summary>
public class HMDataWsData : HMSensorDataGroup {

   /// <summary>
   /// Set by GetData when the self-test pattern is found, and never reset here, so once set every
   /// later decode on this instance returns zeros.
   /// </summary>
   public bool dropframe = false;

   // Creates a copy of packet from start to finish
   public HMDataWsData(byte[] data, int startIdx) : base(data, startIdx) { }

   public override string GetType() {
      return "WS Data";
   }

   /// <summary>
   /// Gets the raw data within this HMDataWsData instance
   /// Converts the 16 bit data from the TPM into the corresponding voltage level (-1.6 to 1.6V)
   /// </summary>
   /// <param name="sensors"></param>
   /// <param name="logger_mode"></param>
   /// <returns></returns>
   public float[][] GetData(Sensor[] sensors, bool logger_mode) {
        // The sensor number comes from byte 2 and indexes the sensors array directly, so the array
        // must hold an entry for every number a packet can carry.
        int sensorNum = GetSensorNum();
        bool isIMU = sensors[sensorNum].SensorType == 11;
        bool isPEL = (sensors[sensorNum].sensorFw < 12288 && sensors[sensorNum].sensorFw != 0);
        // This runs before any decoding because the 10-bit and IMU decoders read dropframe to
        // decide whether to zero their output.
        if(!CheckForSelfTestFailure(sensorNum, 0, mData, sensors)) {
            dropframe = true;
        }
        // Only a PEL sensor in logger mode uses the length-prefixed layout below; every other case
        // has fixed channel sizes.
        if (!isPEL || !logger_mode) 
        {
            return isIMU ? GetImuData(sensors) : Get10BitData(sensors, true);
        }
        else if(isPEL && isIMU) {
            return GetImuData(sensors);
        }
        else
        {
            Dictionary<int, int> lengths = new Dictionary<int, int>();

            int chCounter = 0;

            //Determine the number of channels and the length of the data in each channel
            for (int i = 7; i < Length; i += mData[i] + 1)
            {
                int dataLength = mData[i];
                if (i + dataLength >= Length || i + dataLength >= mData.Length)
                    break;
                if (chCounter == 0)
                {
                    // Channel 0 holds 16-bit samples, so its byte count is halved; the other
                    // channels hold one byte per sample.
                    lengths.Add(chCounter, (dataLength / 2)); // fields are defined in bytes
                }
                else
                {
                    lengths.Add(chCounter, dataLength); // fields are defined in bytes
                }
                chCounter++;
            }

            //Create array for returned data
            var retArr = new float[chCounter][];
            for (int i = 0; i < chCounter; i++)
                retArr[i] = new float[lengths[i]];

            int idx = 7;
            //Fill array with data
            for (int ch = 0; ch < chCounter; ch++)
            {
                int chLength = lengths[ch];
                idx++; //To skip past length byte
                for (int frame = 0; frame < chLength; frame++)
                {
                    if (ch == 0) //If EMG ch
                    {
                        ushort adcValue = mData[idx]; // get first char
                        adcValue <<= 8;                       // shift to MSB
                        adcValue += mData[idx + 1];   // add next char to LSB
                        // A big-endian unsigned sample has 32768 subtracted so that mid-scale
                        // reads as zero, then the sensor's own offset and gain are applied.
                        retArr[ch][frame] = (adcValue - 32768);          // offset so 0V is 0
                        retArr[ch][frame] -= sensors[sensorNum].offset[0];
                        retArr[ch][frame] /= sensors[sensorNum].gain[0];            // adjust by gain
                        idx += 2;
                    }
                    else //IMU channel
                    {
                        ushort adcValue = mData[idx];          // get first char
                        // One-byte IMU samples are shifted up 8 bits to match the 16-bit scale,
                        // and the offset is shifted the same way; for example byte 0x90 gives
                        // 36864 - 32768 = 4096 before offset and gain.
                        retArr[ch][frame] = ((adcValue << 8) - 32768); // shift to MSB and offset so 0V is 0
                        retArr[ch][frame] -= sensors[sensorNum].offset[ch] << 8;
                        retArr[ch][frame] /= sensors[sensorNum].gain[ch];          // adjust by gain
                        idx++;
                    }
                }
            }
            
            return retArr;
        }
   }

    /// <summary>
    /// Convert raw 10-bit data into voltage for each channel.
    /// Returns a multi-dimentional array, [ChannelIndex][Voltage].
    /// </summary>
    /// <param name="sensors"></param>
    /// <returns></returns>
    public float[][] Get10BitData(Sensor[] sensors, bool logging) 
   {
      // 26 values for EMG, 2 values reserved each for accelerometer and gyro and quat W0(?)
      Dictionary<int, int> lengths = new Dictionary<int, int>();
      // Fixed layout: 26 big-endian 16-bit EMG samples from byte 8, then 8 bytes that are repacked
      // into three 2-sample channels.
      int sensorNum = GetSensorNum();
      bool isPEL = false;
      // The PEL check applies only when not logging; in logging mode isPEL stays false and the
      // samples are decoded.
      if(!logging) 
        isPEL = (sensors[sensorNum].sensorFw < 12288 && sensors[sensorNum].sensorFw != 0);
      lengths.Add(0, 26);
      lengths.Add(1, 2);
      lengths.Add(2, 2);
      lengths.Add(3, 2);
        int ch = 4;
        
      var retArr = new float[ch][];
      int idx;
        for (int i = 0; i < ch; i++)
            retArr[i] = new float[lengths[i]];

      idx = 8;
      for (int i = 0; i < lengths[0]; i++) 
      {
            if (!isPEL && !dropframe)
            {
                ushort adcValue = mData[idx];       // get first char
                adcValue <<= 8;                             // shift to MSB
                adcValue += mData[idx + 1];         // add next char to LSB
                retArr[0][i] = (adcValue - 32768);  // offset so 0V is 0
                // Unlike GetData, this applies a fixed scale factor rather than the sensor's
                // calibration, so (65535 - 32768) * 5.035477e-05 is about 1.65.
                retArr[0][i] *= 5.035477e-05f;     // adjust by gain
            }
            else
            {
                retArr[0][i] = 0;
            }
         idx += 2;
      }

      // accelerometer, gyroscope, magnetometer
      if(!isPEL && !dropframe) 
      {
         byte[] data = new byte[8];
            data[0] = mData[idx];
         idx++;
            data[1] = mData[idx];
         idx++;
         // Every third byte after the first pair is skipped, so the 8 bytes come from an 11-byte
         // span.
         idx++;		// add an extra index because W0 no longer exists
            data[2] = mData[idx];
         idx++;
            data[3] = mData[idx];
         idx++;
         idx++;
            data[4] = mData[idx];
         idx++;
            data[5] = mData[idx];
         idx++;
         idx++;
            data[6] = mData[idx];
         idx++;
            data[7] = mData[idx];

            // This reorder, followed by the reverse, places the bytes so the 64-bit value can be
            // cut into six fields with the masks below; changing the order moves every field.
            byte temp1 = data[3];
            data[3] = data[4];
            data[4] = data[6];
            byte temp2 = data[5];
            data[5] = temp1;
            data[6] = temp2;

            Array.Reverse(data);
            ulong dataLong = BitConverter.ToUInt64(data, 0);

         // The top 10 bits shifted right by 48 keep a 16-bit scale with the low 6 bits zero; each
         // next field sits 20 bits lower and gets the matching smaller shift.
         ulong andMask = 0xFFC0000000000000;

         ushort field;
            field = (ushort)((dataLong & andMask) >> 48);
            retArr[1][0] = field - 32768;
            retArr[1][0] *= 5.035477e-05f;

            andMask >>= 20;
            field = (ushort)((dataLong & andMask) >> 28);
            retArr[2][0] = field - 32768;
            retArr[2][0] *= 5.035477e-05f;

            andMask >>= 20;
            field = (ushort)((dataLong & andMask) >> 8);
            retArr[3][0] = field - 32768;
            retArr[3][0] *= 5.035477e-05f;

            //Second chunk
            andMask = 0x003FF00000000000;
            field = (ushort)((dataLong & andMask) >> 38);
            retArr[1][1] = field - 32768;
            retArr[1][1] *= 5.035477e-05f;

            andMask >>= 20;
            field = (ushort)((dataLong & andMask) >> 18);
            retArr[2][1] = field - 32768;
            retArr[2][1] *= 5.035477e-05f;

            andMask >>= 20;
            field = (ushort)((dataLong & andMask) << 2);
            retArr[3][1] = field - 32768;
            retArr[3][1] *= 5.035477e-05f;
        } 
        else
        {
            for (int i = 0; i < 2; i++)
            {
                retArr[1][i] = 0;
                retArr[2][i] = 0;
                retArr[3][i] = 0;
            }
        }

      return retArr;
   }

   public float[][] GetImuData(Sensor[] sensors)
   {
      // Fixed layout: 15 EMG samples, then two 3-axis sets sampled twice (channels 1 to 3 and 4 to
      // 6), then three orientation values.
      Dictionary<int, int> lengths = new Dictionary<int, int>();
      int sensorNum = GetSensorNum();
      bool isIMU = sensors[sensorNum].SensorType == 11;
      lengths.Add(0, 15);
      lengths.Add(1, 2);
      lengths.Add(2, 2);
      lengths.Add(3, 2);
      lengths.Add(4, 2);
      lengths.Add(5, 2);
      lengths.Add(6, 2);
      lengths.Add(7, 1);
      lengths.Add(8, 1);
      lengths.Add(9, 1);

      int ch = 10;
      var retArr = new float[ch][];
      for (int i = 0; i < ch; i++)
         retArr[i] = new float[lengths[i]];
      int idx = 8;
      for (int i = 0; i < lengths[0]; i++)
      {
            // EMG is zeroed unless the sensor type is 11, and with any other type the method
            // returns after EMG with the motion channels left at 0.
            if (!dropframe && isIMU)
            {
                ushort adcValue = mData[idx];       // get first char
                adcValue <<= 8;                             // shift to MSB
                adcValue += mData[idx + 1];         // add next char to LSB
                retArr[0][i] = (adcValue - 32768);  // offset so 0V is 0
                retArr[0][i] *= 5.035477e-05f;     // adjust by gain
            }
            else
            {
                retArr[0][i] = 0;
            }
            idx += 2;
      }
        // IMU not detected, return
        if (!isIMU)
            return retArr;

      for (int i = 1; i < 4; i++)
      {
            if (!dropframe)
            {
                // Motion samples are signed big-endian 16-bit values, scaled only by the gain for
                // their channel.
                short adcValue = mData[idx];       // get first char
                adcValue <<= 8;                             // shift to MSB
                adcValue += mData[idx + 1];         // add next char to LSB
                retArr[i][0] = adcValue;
                retArr[i][0] /= sensors[sensorNum].gain[i];     // adjust by gain
            }
            else
            {
                retArr[i][0] = 0;
            }
         idx += 2;
      }

      for (int i = 4; i < 7; i++)
      {
            if (!dropframe)
            {
                short adcValue = mData[idx];       // get first char
                adcValue <<= 8;                             // shift to MSB
                adcValue += mData[idx + 1];         // add next char to LSB
                retArr[i][0] = adcValue;
                retArr[i][0] /= sensors[sensorNum].gain[i];     // adjust by gain
            }
            else
            {
                // On a dropped frame this writes retArr[0][i], not retArr[i][0]; the motion
                // channel keeps its default 0.
                retArr[0][i] = 0;
            }
         idx += 2;
      }

      for (int i = 1; i < 4; i++)
      {
            if (!dropframe)
            {
                short adcValue = mData[idx];       // get first char
                adcValue <<= 8;                             // shift to MSB
                adcValue += mData[idx + 1];         // add next char to LSB
                retArr[i][1] = adcValue;
                retArr[i][1] /= sensors[sensorNum].gain[i];     // adjust by gain
            }
            else
            {
                retArr[0][i] = 0;
            }
         idx += 2;
      }

      for (int i = 4; i < 7; i++)
      {
            if (!dropframe)
            {
                short adcValue = mData[idx];       // get first char
                adcValue <<= 8;                             // shift to MSB
                adcValue += mData[idx + 1];         // add next char to LSB
                retArr[i][1] = adcValue;
                retArr[i][1] /= sensors[sensorNum].gain[i];     // adjust by gain
            }
            else
            {
                retArr[0][i] = 0;
            }
         idx += 2;
      }

      // One byte is skipped before the orientation block.
      idx++;

      // Orientation bytes come in pairs with one byte skipped between pairs, and are regrouped so
      // each axis pair in orientationData starts at an even index.
      byte xLower = mData[idx]; idx++;
      byte xUpper = mData[idx]; idx++; idx++;
      byte yLower = mData[idx]; idx++;
      byte yUpper = mData[idx]; idx++; idx++;
      byte zLower = mData[idx]; idx++;
      byte zUpper = mData[idx]; idx++;

      byte[] orientationData = new byte[6];
      orientationData[0] = xLower;
      orientationData[1] = yLower;
      orientationData[2] = zLower;
      orientationData[3] = xUpper;
      orientationData[4] = yUpper;
      orientationData[5] = zUpper;

      int orientInt = 0;
      for (int i = 7; i < 10; i++)
      {
            if (!dropframe)
            {
                short adcValue = orientationData[orientInt];       // get first char
                adcValue <<= 8;                             // shift to MSB
                adcValue += orientationData[orientInt + 1];         // add next char to LSB
                retArr[i][0] = adcValue;
                retArr[i][0] /= sensors[sensorNum].gain[i];     // adjust by gain
            }
            else
            {
                retArr[0][i] = 0;
            }
         orientInt += 2;
      }

      return retArr;
   }

   /// <summary>
   /// Looks from byte 4 for a run of the repeating 00 00 FF FF pattern; a run of 40 or more bytes
   /// marks the sensor's self-test as failed, and the result is also stored in the sensors entry.
   /// </summary>
   private bool CheckForSelfTestFailure(int sensorNumber, int baseOffset, byte[] buf, Sensor[] sensors) 
   {
        byte[] pattern = new byte[] { 
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF,
            0x00, 0x00, 0xFF, 0xFF };
        int matched = -1;
        int maxMatch = 0;
        int len = buf.Length;

        for (int i = 4; i < len && matched < pattern.Length; ) 
        {
            if (matched == -1) 
            {
                matched = 0;
                for (; i < len; ++i) 
                {
                    if (buf[i] == pattern[matched]) 
                    {
                        break;
                    }
                }
            }
            else if (matched > -1) 
            {
                int curMatch = 0;
                for (; matched < pattern.Length && i < len; ++matched, ++i) 
                {
                    if (buf[i] != pattern[matched]) 
                    {
                        // A mismatch restarts the search at that byte, and maxMatch keeps the
                        // longest run seen.
                        matched = -1;
                        break;
                    } 
                    else 
                    {
                        ++curMatch;
                    }
                }
                maxMatch = Math.Max(maxMatch, curMatch);
            }
        }
        if (maxMatch >= 40) 
        {
            // The index is sensorNumber plus 16 times baseOffset; GetData always passes 0 for
            // baseOffset.
            sensors[sensorNumber + TPM.SENSORS_PER_PAN * baseOffset].selfTestPassed = false;
            return false;
        } 
        else 
        {
            sensors[sensorNumber + TPM.SENSORS_PER_PAN * baseOffset].selfTestPassed = true;
            return true;
        }
    }


   /// <summary>
   /// Returns multidimentional array that contains bytes of all info packets.
   ///   Index[0] is info packet
   ///   Index[1] is individual bytes
   /// </summary>
   public byte[][] GetInfoData() {
      // Splits the channels with the same length-byte walk as GetData, but keeps raw bytes and
      // does not halve channel 0.
      Dictionary<int, int> lengths = new Dictionary<int, int>();
      int chCounter = 0;
      for (int i = 7; i < Length; i += mData[i] + 1) {
         int dataLength = mData[i];
         if (i + dataLength >= Length || i + dataLength >= mData.Length)
            break;
         lengths.Add(chCounter, dataLength);
         chCounter++;
      }
      var retArr = new byte[chCounter][];
      for (int i = 0; i < chCounter; i++)
         retArr[i] = new byte[lengths[i]];
      int idx = 7;
      for (int ch = 0; ch < chCounter; ch++) {
         int chLen = lengths[ch];
         idx++; //To skip past length byte
         for (int frame = 0; frame < chLen; frame++) {
            retArr[ch][frame] = mData[idx];
            idx++;
         }
      }
      return retArr;
   }


   public int GetSensorNum() {
      return mData[2];
   }

   public byte GetSensorType() {
      return mData[3];
   }

   public byte GetSensorBattery() {
      return mData[4];
   }

   public byte GetSensorSignal() {
      return mData[5];
   }
   public byte GetSensorDIO() {
      return mData[6];
   }

   public override string GetDataDescriptor() {
      int sensorNum = mData[2];
      int sensorType = mData[3];
      int sensorBatt = mData[4];
      int sensorSig = mData[5];
      int sensorDIO = mData[6];
      StringBuilder sb = new StringBuilder();
      sb.AppendFormat("#{0}, type={1}, batt={2}, signal={3}, DIO={4}",
         sensorNum, sensorType, sensorBatt, sensorSig, sensorDIO);
      int chCounter = 1;
      // This walk has no bounds check, so a bad length byte can step past the packet.
      for (int i = 7; i < Length; i += mData[i] + 1) {
         int dataLength = mData[i];
         sb.AppendFormat(", ch{0} length={1}", chCounter, dataLength);
         chCounter++;
      }
      return sb.ToString();
   }
   
   
   
} // public class HMDataWsData : HMSensorDataGroup
} // namespace TPMSupport
