using System;
using System.IO;

namespace SeleniumToolkit.Util
{
    /// <summary>
    /// Appends one or many files into one text file.
    /// </summary>
    public class FileAppender : IDisposable
    {
        private StreamWriter _writer;
        private readonly string _pattern;
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileAppender"/> class.
        /// </summary>
        /// <param name="targetPath">The target path.</param>
        /// <param name="pattern">The pattern.</param>
        public FileAppender(string targetPath, string pattern)
        {
            // The target is opened now and any existing content is overwritten.
            _writer = new StreamWriter(targetPath);
            _pattern = pattern;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="FileAppender"/> class.
        /// </summary>
        ~FileAppender()
        {
            Dispose(false);
        }

        /// <summary>
        /// Appends the specified source file.
        /// </summary>
        /// <param name="file">The file location.</param>
        public void Append(string file)
        {
            // Rooted paths skip the existence check below, so a missing rooted folder appends
            // nothing, while a missing rooted file throws in AppendFile.
            var isAbsolutePath = Path.IsPathRooted(file);
            if (!isAbsolutePath)
            {
                var location = Path.Combine(Environment.CurrentDirectory, file);
                if (!File.Exists(location) && !Directory.Exists(location))
                {
                    throw new FileNotFoundException("Could not locate the file", location);
                }

                file = location;
            }

            // A path with an extension is taken as a file and anything else as a folder to scan,
            // so a folder whose name contains a dot goes to AppendFile and fails there.
            var isFile = Path.HasExtension(file);
            if (isFile)
            {
                AppendFile(file);
            }
            else
            {
                AppendDirectory(file);
            }
        }

        private void AppendDirectory(string folder)
        {
            if (Directory.Exists(folder))
            {
                // Only the folder's top level is searched, with the pattern given to the
                // constructor.
                var files = Directory.GetFiles(folder, _pattern);
                foreach (var file in files)
                {
                    AppendFile(file);
                }
            }
        }

        private void AppendFile(string file)
        {
            if (File.Exists(file))
            {
                WriteHeader(file);
                WriteContent(file);
            }
            else
            {
                var message = string.Format("Could not locate file \"{0}\"", file);
                throw new FileNotFoundException(message, file);
            }
        }

        private void WriteContent(string file)
        {
            // Rewriting line by line ends each file with a line break, so the next header always
            // starts on its own line.
            var content = File.ReadAllLines(file);
            foreach (var text in content)
            {
                _writer.WriteLine(text);
            }
        }

        private void WriteHeader(string file)
        {
            var header = string.Format("// {0}", file);
            _writer.WriteLine(header);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.
        /// </param>
        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The finalizer is suppressed only on an explicit Dispose.
                    GC.SuppressFinalize(this);

                    // The writer is managed: on finalization it may be null, if the constructor
                    // failed, or already finalized, so only Dispose closes it.
                    _writer.Flush();
                    _writer.Dispose();
                }

                _disposed = true;
            }
        }
    }
}
