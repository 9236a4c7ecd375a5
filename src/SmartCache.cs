#define TRACE
using System;
using System.Linq;
using System.Data;

namespace TPMSupport
{
    /// <summary>
    /// Cache maintained by the VEN-4051 that stores a record of each VEN-3051 it has paired with
    /// </summary>
    public class SmartCache
    {
        /// <summary>
        /// Rows are held in memory; nothing reaches disk until SaveTable is called and the modified
        /// flag is set.
        /// </summary>
        DataTable dt;
        string fileName;
        private bool modified = false;

        /// <summary>
        /// Create a cache for SSC, pre-loading it from the cache file if present
        /// </summary>

        public SmartCache()
        {
            // UserAppDataPath is normally the user's data folder plus three levels taken from the
            // application's company, product and version.
            string app_data_path = System.Windows.Forms.Application.UserAppDataPath;

            // we might be running inside EW4App for compatibility, if so 
            // just use that as the path, otherwise we use the top evel user app data folder
            if (app_data_path.Contains("EW4App") == true)
            {
                app_data_path = app_data_path + System.IO.Path.DirectorySeparatorChar;
            }
            else
            {
                // remove the last three folders from tail end
                app_data_path = app_data_path.Substring(0, app_data_path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                app_data_path = app_data_path.Substring(0, app_data_path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                app_data_path = app_data_path.Substring(0, app_data_path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                app_data_path = app_data_path + System.IO.Path.DirectorySeparatorChar + "EW4App" + System.IO.Path.DirectorySeparatorChar + "EW4App" + System.IO.Path.DirectorySeparatorChar + "4.0.0.0" + System.IO.Path.DirectorySeparatorChar;
            }
            System.IO.Directory.CreateDirectory(app_data_path);

            // The file name is shared with any other application that builds the same path.
            this.fileName = app_data_path  + "SmartSensorCache.xml";
            // The column order must match the object arrays built in Add and the indexes read in
            // Find.
            dt = new DataTable("ssc");
            dt.Columns.Add("Type", System.Type.GetType("System.Byte"));
            dt.Columns.Add("Serial", System.Type.GetType("System.UInt32"));
            dt.Columns.Add("Firmware", System.Type.GetType("System.UInt16"));

            dt.Columns.Add("Gain0", System.Type.GetType("System.Single"));
            dt.Columns.Add("Offset0", System.Type.GetType("System.Int16"));
            dt.Columns.Add("Gain1", System.Type.GetType("System.Single"));
            dt.Columns.Add("Offset1", System.Type.GetType("System.Int16"));
            dt.Columns.Add("Gain2", System.Type.GetType("System.Single"));
            dt.Columns.Add("Offset2", System.Type.GetType("System.Int16"));
            dt.Columns.Add("Gain3", System.Type.GetType("System.Single"));
            dt.Columns.Add("Offset3", System.Type.GetType("System.Int16"));

            try
            {
                // ReadXml loads rows into the columns already defined. A missing or unreadable
                // file leaves the table empty.
                dt.ReadXml(this.fileName);
            }
            catch
            {
                // Marks the table as changed so the first SaveTable call creates the file even if
                // no sensor is ever added.
                modified = true;
            }
        }

        /// <summary>
        /// Save the cache back to the file.
        /// </summary>
        public void SaveTable()
        {
            // WriteXml rewrites the whole file, including rows loaded from it, and leaves out rows
            // marked deleted.
            if (modified)
                dt.WriteXml(this.fileName);
        }


        /// <summary>
        /// Add a sensor
        /// </summary>
        /// <param name="si">Sensor</param>
        /// <param name="replace">True to replace the sensors values if found in the list</param>
		public void Add(SensorInfo si,bool replace)
		{
			// With replace false the row is added even when the serial is already present, so
			// duplicates are possible; AddIfMissing guards against that.
			if(replace)
			{
				// check if its already in the table, in which case we just update it
                DataRow[] rows = dt.Select("Serial = '" + si.Serial.ToString() + "'");
				if(rows.Length>0)
				{
					foreach(DataRow d in rows)
						d.Delete();
				}
			}
            // Gain and Offset must each hold at least four entries, and this order must match the
            // columns defined in the constructor.
            object[] objs = {si.Type, si.Serial, si.Firmware, si.Gain[0], si.Offset[0], si.Gain[1], si.Offset[1], si.Gain[2], si.Offset[2], si.Gain[3], si.Offset[3] };
            DataRow row = dt.NewRow();
            row.ItemArray = objs;
            dt.Rows.Add(row);
            modified = true;
        }

        /// <summary>
        /// Find a seonsor 
        /// </summary>
        /// <param name="serial">Serial num of the sensor to find</param>
        /// <returns>SensorInfo or null if not found</returns>
		public SensorInfo Find(uint serial)
		{
            // When duplicate serials exist, only the first matching row is used.
            DataRow [] rows = dt.Select("Serial = '" + serial.ToString() + "'");
			if(rows.Length>0)
			{
                SensorInfo si = new SensorInfo();
                object[] objs = rows[0].ItemArray;
                si.Type = (byte)objs[0];
                si.Serial = (UInt32)objs[1];
                si.Firmware = (UInt16)objs[2];
                for (int j = 0; j < TPM.EMG_PER_SENSOR; j++)
                {
                    // Column layout is Type, Serial, Firmware, then a Gain/Offset pair for each
                    // channel, so channel j's gain is at 3+2j and its offset at 4+2j (for example,
                    // channel 2 uses 7 and 8).
                    si.Gain[j] = (Single)objs[j * 2 + 3];
                    si.Offset[j] = (Int16)objs[j * 2 + 4];

                    // Factory is set when any channel differs from gain 1 or offset 0; a sensor
                    // holding only those values keeps the default Factory value.
                    if (si.Gain[j] != 1)
                        si.Factory = true;

                    if (si.Offset[j] != 0)
                        si.Factory = true;
                }
                return si;
			}
			else
				return null;
		}

        /// <summary>
        /// Add an item to the cache list only if it is not already present
        /// </summary>
        /// <param name="si">Sensor</param>
		public void AddIfMissing(SensorInfo si)
		{
			if(Find(si.Serial)==null)
				Add(si,false);
		}

    }
}
