/*
 * Packs one input file into a zip archive at the output path, compressed with Deflate and
 * switching to Zip64 only when sizes need it. The single entry takes the input's file name without
 * its directory.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace IxraVo.JPK.Classes
{
    public abstract class Compress
    {
        public static void CompressFile(string inputFile, string outputFile)
        {
            // Opened outside the using blocks, so the finally block disposes it even if creating
            // the output file or zip stream throws.
            FileStream inStream = null;

            try
            {
                inStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read);

                using (FileStream outStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                {
                    using (var zip = new Ionic.Zip.ZipOutputStream(outStream))
                    {
                        zip.CompressionMethod = Ionic.Zip.CompressionMethod.Deflate;
                        zip.EnableZip64 = Ionic.Zip.Zip64Option.AsNecessary;

                        zip.PutNextEntry(Path.GetFileName(inputFile));
                        inStream.CopyTo(zip);
                    }
                }
            }
            finally
            {
                if (inStream != null)
                    inStream.Dispose();
            }
        }
    }
}
