// Stand-in for Schematrix.Unrar, a wrapper of a native RAR library that no registry here serves.
// Only the members that src/pluginy.cs uses; the reading of the archive is handed to SharpCompress.
using System;
using System.IO;
using SharpCompress.Readers;

namespace Schematrix
{
    public delegate void ExtractionProgressHandler(object sender, ExtractionProgressEventArgs e);
    public delegate void MissingVolumeHandler(object sender, MissingVolumeEventArgs e);
    public delegate void PasswordRequiredHandler(object sender, PasswordRequiredEventArgs e);

    public class ExtractionProgressEventArgs : EventArgs { }
    public class MissingVolumeEventArgs : EventArgs { }
    public class PasswordRequiredEventArgs : EventArgs { }

    // The entry that ReadHeader moved to.
    public class RarEntry
    {
        public string FileName;
    }

    public class Unrar
    {
        public enum OpenMode { Extract }

        public event ExtractionProgressHandler ExtractionProgress;
        public event MissingVolumeHandler MissingVolume;
        public event PasswordRequiredHandler PasswordRequired;

        public string DestinationPath;
        public RarEntry CurrentFile;

        Stream stream;
        IReader reader;

        public void Open(string archivePath, OpenMode mode)
        {
            stream = File.OpenRead(archivePath);
            reader = ReaderFactory.Open(stream);
        }

        // Moves to the next entry; false after the last one.
        public bool ReadHeader()
        {
            CurrentFile = reader.MoveToNextEntry() ? new RarEntry { FileName = reader.Entry.Key } : null;
            return CurrentFile != null;
        }

        // Writes the entry to DestinationPath followed by its name (the caller's path ends in its separator).
        public void Extract()
        {
            string target = DestinationPath + CurrentFile.FileName;
            if (reader.Entry.IsDirectory)
                Directory.CreateDirectory(target);
            else
                using (FileStream file = File.Create(target))
                    reader.WriteEntryTo(file);
        }

        // The reader passes over an entry that is not written when it moves to the next one.
        public void Skip()
        {
        }

        public void Close()
        {
            if (reader != null) reader.Dispose();
            if (stream != null) stream.Dispose();
        }
    }
}
