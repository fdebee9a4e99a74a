using SFML.Graphics;

namespace GameObjects
{
    /// <summary>
    /// Shared base that holds the texture and sprite. Subclasses assign both in their constructors.
    /// </summary>
    internal class GameObject : Transformable
    {
        // Attributes: Visuals
        protected Texture _texture;
        public Sprite sprite { get; protected set; }

        /// <summary>
        /// Encapsulates the GameObject 
        /// </summary>
        public GameObject()
        {

        }
    }
}
