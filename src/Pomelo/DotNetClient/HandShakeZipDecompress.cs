/*
 * Inflates a zlib-compressed byte array and decodes the result as UTF-8 text. If the inflated
 * output is empty, it writes a console message and returns an empty string.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zlib;

namespace Pomelo.DotNetClient
{
    public class HandShakeZipDecompress
    {
        public HandShakeZipDecompress()
        {        
        }
        public static string Decompress(byte [] byteSrc)
        {
            ZlibStream zip = new ZlibStream(new MemoryStream(byteSrc), CompressionMode.Decompress);
            byte[] buffer = new byte[4096];
            MemoryStream tempStream  =new MemoryStream();
            int count = -1;
            // Reads up to 4096 bytes per pass until Read returns zero, appending each chunk to the
            // memory stream so output of any size is collected.
            while ((count=zip.Read(buffer,0,4096))>0)
            {
                tempStream.Write(buffer,0,count);
            }
            if(tempStream.ToArray()==null||0>=tempStream.ToArray().Length)
            {
                Console.Write("HandShakeZipDecompress Decompress null!");
                return string.Empty;
            }
            return Encoding.UTF8.GetString(tempStream.ToArray());
        }

      
    }
}
