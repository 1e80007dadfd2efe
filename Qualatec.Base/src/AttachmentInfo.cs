using System;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// Result of one upload. An empty ErrorDescription means the upload succeeded.
    /// </summary>
    [Serializable]
    public class AttachmentInfo
    {
        /// <summary>Why the upload failed; "" on success.</summary>
        public string ErrorDescription { get; set; } = "";
        /// <summary>Site path of the saved file.</summary>
        public string FileName { get; set; } = "";
        /// <summary>Size in bytes.</summary>
        public int FileSize { get; set; }
        /// <summary>Extension, lower case, without the dot.</summary>
        public string FileType { get; set; } = "";
        /// <summary>The client's own file name.</summary>
        public string Attachment { get; set; } = "";
    }

    /// <summary>
    /// One resized copy to make of an uploaded image.
    /// </summary>
    [Serializable]
    public class ImageInfo
    {
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>Suffix of the copy's name (name_suffix.ext); "" writes over the main file.</summary>
        public string SaveExtendName { get; set; } = "";
        /// <summary>True: exactly Width x Height; false: fitted within, keeping the aspect ratio.</summary>
        public bool IsAbsoluteResize { get; set; }
    }
}
