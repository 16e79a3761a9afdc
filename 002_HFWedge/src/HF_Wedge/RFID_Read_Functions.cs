/*
 * Static helpers that run commands on an HF RFID reader and turn its raw byte replies into a tag
 * ID string or an exception.
 */
using System;

namespace HF_Wedge {
    class RFID_Read_Functions {
        static public string ReadTagID(Psion.RFID.HF.Reader reader, ScanProfile.Action ac) 
        {

            // NoTagInTheFieldException is rethrown so callers can tell an empty field from other
            // failures; any other error, including a null reply, yields an empty string.
            try {
                // Read the tag id
                byte[] data = reader.Protocol("s");

                // Verify if error
                CheckErrors(data);

                // Convert bytes values to string
                string tagId = BitConverter.ToString(data).Replace("-", "");

                // Remove the leading byte
                tagId = tagId.Substring(2, tagId.Length - 2);

                // For reply bytes 0x00 0xE0 0x04, the hex string is "00E004" and the tag ID is
                // "E004"; a single unrecognised byte leaves an empty string.
                return tagId;
            }
            catch (NoTagInTheFieldException){
                throw;
            }
            catch (Exception) {
                return "";
            }
        }

        static public string CustomAction(Psion.RFID.HF.Reader reader, ScanProfile.Action ac) {
            throw new NotImplementedException("Custom action is not implemented");
        }


        static public void CheckErrors (byte[] data) 
        {
            // Empty replies throw; one-byte replies are status codes, and a byte not listed here
            // falls through without throwing, as do null and longer replies.
            if (data != null && data.Length == 0)
                throw new Exception("Communication error");
            else if (data != null && data.Length == 1) {
                switch((char) data[0]) {
                    case 'N':
                        throw new NoTagInTheFieldException();
                    case 'E':
                        throw new Exception("Invalid value format, specified block does not match the value format");
                    case 'O':
                        throw new Exception("Operation mode failure");
                    case 'F':
                        throw new Exception("General failure");
                    case 'U':
                        throw new Exception("Read after write failure");
                    case 'I':
                        throw new Exception("Invalid key format");
                    case 'X':
                        throw new Exception("Authentication failed");
                    case '?':
                        throw new Exception("Unknown command");
                }
            }
           
              }
    }
}
