/*
 * Reads one equity's price history from an on-disk price database into a PriceData object, along
 * with helpers that turn that format's raw fields into .NET values. LoadEquityData finds the
 * letter folder for the symbol and scans the EMASTER index for a matching record. It then opens
 * that record's F<n>.dat file and feeds each bar in the date range to PriceData between
 * BeginCachedAdd and EndCachedAdd. ReadFloat and _fmsbintoieee convert four-byte binary floats to
 * IEEE singles, and Time_T2DateTime and MetaDate2DateTime build DateTime values.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace GALVEFEN
{
    internal class MetaHelper
    {
        /// <summary>
        /// Returns false, after showing a message box, when no folder is found or any read throws.
        /// Otherwise it returns true, even when no EMASTER record matches, in which case priceData
        /// gets nothing. Both startDate and endDate are inclusive.
        /// </summary>
        public static bool LoadEquityData(string equity, DateTime startDate, DateTime endDate, string metaDBLocation, PriceData priceData)
        {
            String metaHome = metaDBLocation;
            if (Directory.Exists(metaDBLocation + "\\ASX"))
            {
                metaHome += "\\ASX";
            }
            // The folder is named by the symbol's upper-cased first letter: for "bhp" this tries
            // <base>\B, then <base>\B0. equity must be non-empty, since this indexing runs outside
            // the try.
            if (Directory.Exists(metaHome + "\\" + equity.ToUpper()[0]))
            {
                metaHome = metaHome + "\\" + equity.ToUpper()[0];
            }
            else if (Directory.Exists(metaHome + "\\" + equity.ToUpper()[0] + "0"))
            {
                metaHome = metaHome + "\\" + equity.ToUpper()[0] + "0";
            }
            else
            {
                MessageBox.Show("Error while reading from MetaStock Database");
                return false;
            }
            // Kept outside the try, so a failed read still closes the files.
            FileStream eMasterFile = null, equityDatFile = null;
            try
            {
                // The files are only read, so they open read-only and may be held open by others.
                eMasterFile = File.Open(metaHome + "\\EMASTER", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Byte[] bytes = new byte[eMasterFile.Length];
                emashdr eMasterHeader = new emashdr();
                emasdat eMasterData = new emasdat();
                eMasterFile.Read(bytes, 0, (int)eMasterFile.Length);
                // Each init returns the offset just past what it consumed, so the header and then
                // the records are walked back to back through the in-memory copy.
                int currentLocation = eMasterHeader.init(bytes, 0);
                while (currentLocation < eMasterFile.Length)
                {
                    currentLocation = eMasterData.init(bytes, currentLocation);
                    String symbol = new String(eMasterData.symbol);
                    // Symbols are padded with '\0' and cut at the first one. A symbol with no '\0'
                    // gives -1, Remove then throws, and the catch reports a read error.
                    int termIdx = symbol.IndexOf('\0');
                    symbol = symbol.Remove(termIdx, symbol.Length - termIdx);
                    if (symbol.ToUpper().CompareTo(equity.ToUpper()) == 0)
                    {
                        // file_num picks the data file; file_num 12 gives F12.dat in the same
                        // folder.
                        String equityFile = metaHome + "\\F" + Convert.ToString((int)eMasterData.file_num) + ".dat";
                        equityDatFile = File.Open(equityFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        Byte[] myEquityArray = new byte[equityDatFile.Length];
                        equityDatFile.Read(myEquityArray, 0, (int)equityDatFile.Length);
                        // Only a 7-field record carries an open price; any other field count is
                        // read with the 5-field layout.
                        if (eMasterData.num_fields == 7)
                        {
                            dathdr7 equityHeader = new dathdr7();
                            int equityOffset = 0;
                            equityHeader.init(myEquityArray, ref equityOffset);
                            // Every bar goes in between BeginCachedAdd and EndCachedAdd;
                            // EndCachedAdd runs even when no bar falls in range.
                            priceData.BeginCachedAdd();
                            while (equityOffset < equityDatFile.Length)
                            {
                                ctdata7 equityInstance = new ctdata7();
                                equityInstance.init(myEquityArray, ref equityOffset);
                                if ((equityInstance.date >= startDate) && (equityInstance.date <= endDate))
                                {
                                    // A bar is skipped only when it is the file's last record
                                    // (offset has reached the array's end) and its volume is zero.
                                    if (myEquityArray.Length != equityOffset || equityInstance.volume != 0f)
                                    {
                                        priceData.AddCachedPrice(
                                        equityInstance.high,
                                        equityInstance.low,
                                        equityInstance.open,
                                        equityInstance.close,
                                        equityInstance.date.Ticks, (long)equityInstance.volume);
                                    }
                                }
                            }
                            priceData.EndCachedAdd();
                        }
                        else
                        {
                            dathdr5 equityHeader5 = new dathdr5();
                            int equityOffset = 0;
                            equityHeader5.init(myEquityArray, ref equityOffset);
                            priceData.BeginCachedAdd();
                            while (equityOffset < equityDatFile.Length)
                            {
                                ctdata5 equityInstance = new ctdata5();
                                equityInstance.init(myEquityArray, ref equityOffset);
                                if ((equityInstance.date >= startDate) && (equityInstance.date <= endDate))
                                {
                                    // 5-field bars have no open, so close fills the open slot too.
                                    priceData.AddCachedPrice(
                                    equityInstance.high,
                                    equityInstance.low,
                                    equityInstance.close,
                                    equityInstance.close,
                                    equityInstance.date.Ticks, (long)equityInstance.volume);
                                }
                            }
                            priceData.EndCachedAdd();
                        }
                        equityDatFile.Close();
                        currentLocation = (int)eMasterFile.Length;
                        // Only the first matching record is loaded.
                        break;
                    }
                }
                eMasterFile.Close();
            }
            catch
            {
                // Either file may be open, depending on where the exception arose.
                if (eMasterFile != null) eMasterFile.Close();
                if (equityDatFile != null) equityDatFile.Close();
                MessageBox.Show("Error while reading from MetaStock Database");
                return false;
            }
            return true;
        }


        /// <summary>
        /// Consumes exactly four bytes and advances startOffset by 4, so successive calls read
        /// consecutive values.
        /// </summary>
        public static float ReadFloat(Byte[] byteStream, ref int startOffset)
        {
            Byte[] written = new Byte[4];
            Byte[] bytePrice = new Byte[4];
            for (int i = 0; i < 4; i++)
            {
                written[i] = byteStream[startOffset];
                startOffset++;
            }
            _fmsbintoieee(written, ref bytePrice);
            return System.BitConverter.ToSingle(bytePrice, 0);
        }

        /// <summary>
        /// Rebuilds the value as little-endian IEEE bytes: msbin[3] is the exponent, the top bit of
        /// msbin[2] is the sign, and the rest is mantissa. A zero exponent yields 0.0f. The
        /// exponent, less 2, splits across ieee[3] and the top bit of ieee[2]. For example, msbin
        /// 00 00 00 81 gives exponent 0x7F, so the result is 00 00 80 3F, which is 1.0f on a
        /// little-endian machine. Always returns 0.
        /// </summary>
        public static int _fmsbintoieee(Byte[] msbin, ref Byte[] ieee)
        {
            char ieeesign = (char)0;
            char ieeeexp = (char)0;
            ieeesign = (char)(msbin[2] & 0x80);
            for (int i = 0; i < 4; i++) ieee[i] = 0;
            if (msbin[3] == 0) return 0;
            ieee[3] |= (Byte)ieeesign;
            ieeeexp = (char)(msbin[3] - 2);
            ieee[3] |= (Byte)(ieeeexp >> 1);
            ieee[2] |= (Byte)(ieeeexp << 7);
            ieee[2] |= (Byte)(msbin[2] & 0x7f);
            ieee[1] = msbin[1];
            ieee[0] = msbin[0];
            return 0;
        }

        public static System.DateTime Time_T2DateTime(uint time_t)
        {
            // time_t counts seconds from the Unix epoch. Each second is 10,000,000 file-time
            // ticks, and the constant is the gap from the file-time epoch, so time_t 0 gives the
            // Unix epoch in UTC.
            long win32FileTime = 10000000L * (long)time_t + 116444736000000000L;
            return DateTime.FromFileTimeUtc(win32FileTime);
        }

        public static System.DateTime MetaDate2DateTime(String first_date)
        {
            int year = 0, month = 0, day = 0;
            // A one-character string returns default(DateTime); shorter strings or non-digits
            // throw.
            if (first_date.Length == 1) return new System.DateTime();
            // A leading '1' marks a 2000s year followed by YYMMDD, so "1050315" gives year 2005,
            // month 3, day 15. Otherwise the string starts with YYMMDD in the 1900s, so "980101"
            // gives 1998, 1, 1.
            if (first_date[0] == '1')
            {
                year += 2000;
                year += Convert.ToInt32(first_date.Substring(1, 2));
                month += Convert.ToInt32(first_date.Substring(3, 2));
                day += Convert.ToInt32(first_date.Substring(5, 2));
            }
            else
            {
                year += 1900;
                year += Convert.ToInt32(first_date.Substring(0, 2));
                month += Convert.ToInt32(first_date.Substring(2, 2));
                day += Convert.ToInt32(first_date.Substring(4, 2));
            }
            return new DateTime(year, month, day);
        }
    }

}
