/*
 * Exception carrying an EErrors value, whose name also becomes the message text.
 */
namespace TallaRen.GalvoLor {
    public sealed class GalvoLorException : System.Exception {
        public GalvoLorException(EErrors error)
            : base(error.ToString()) {
            this.Error = error;
        }

        public EErrors Error { get; }
    }
}
