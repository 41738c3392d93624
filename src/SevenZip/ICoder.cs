using System.IO;

namespace SevenZip
{
    /// <summary>
    ///     Provides the fields that represent properties identifiers for compressing.
    /// </summary>
    public enum CoderPropID
    {
        /// <summary>
        ///     Specifies default property.
        /// </summary>
        DefaultProp = 0,

        /// <summary>
        ///     Specifies size of dictionary.
        /// </summary>
        DictionarySize,

        /// <summary>
        ///     Specifies size of memory for PPM*.
        /// </summary>
        UsedMemorySize,

        /// <summary>
        ///     Specifies order for PPM methods.
        /// </summary>
        Order,

        /// <summary>
        ///     Specifies Block Size.
        /// </summary>
        BlockSize,

        /// <summary>
        ///     Specifies number of postion state bits for LZMA (0 &lt;= x &lt;= 4).
        /// </summary>
        PosStateBits,

        /// <summary>
        ///     Specifies number of literal context bits for LZMA (0 &lt;= x &lt;= 8).
        /// </summary>
        LitContextBits,

        /// <summary>
        ///     Specifies number of literal position bits for LZMA (0 &lt;= x &lt;= 4).
        /// </summary>
        LitPosBits,

        /// <summary>
        ///     Specifies number of fast bytes for LZ*.
        /// </summary>
        NumFastBytes,

        /// <summary>
        ///     Specifies match finder. LZMA: "BT2", "BT4" or "BT4B".
        /// </summary>
        MatchFinder,

        /// <summary>
        ///     Specifies the number of match finder cyckles.
        /// </summary>
        MatchFinderCycles,

        /// <summary>
        ///     Specifies number of passes.
        /// </summary>
        NumPasses,

        /// <summary>
        ///     Specifies number of algorithm.
        /// </summary>
        Algorithm,

        /// <summary>
        ///     Specifies the number of threads.
        /// </summary>
        NumThreads,

        /// <summary>
        ///     Specifies mode with end marker.
        /// </summary>
        EndMarker
    };

    /// <summary>
    ///     Provides a set of methods to set coder properties.
    /// </summary>
    public interface ISetCoderProperties
    {
        /// <summary>
        ///     Sets coder properties.
        /// </summary>
        /// <param name="propIDs">
        ///     Property identifiers.
        /// </param>
        /// <param name="properties">
        ///     Property values.
        /// </param>
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
    }

    /// <summary>
    ///     Provides a set of methods to write coder properties.
    /// </summary>
    public interface IWriteCoderProperties
    {
        /// <summary>
        ///     Writes coder properties to the specified output stream.
        /// </summary>
        /// <param name="outStream">
        ///     The output <see cref="Stream" /> to write to.
        /// </param>
        void WriteCoderProperties(Stream outStream);
    }

    /// <summary>
    ///     Provides a set of methods to set decoder properties.
    /// </summary>
    public interface ISetDecoderProperties
    {
        /// <summary>
        ///     Sets decoder properties.
        /// </summary>
        /// <param name="properties">An array of properties.</param>
        void SetDecoderProperties(byte[] properties);
    }

    /// <summary>
    ///     Provides sets methods to report progress of encoding or decoding data.
    /// </summary>
    public interface ICodeProgress
    {
        /// <summary>
        ///     Sets the current progress.
        /// </summary>
        /// <param name="inSize">
        ///     The count of input processed bytes.
        /// </param>
        /// <param name="outSize">
        ///     The count of output processed bytes.
        /// </param>
        void SetProgress(long inSize, long outSize);
    }
}
