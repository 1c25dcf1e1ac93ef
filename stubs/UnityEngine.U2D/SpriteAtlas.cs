// Stand-in for the engine's UnityEngine.U2D.SpriteAtlas: no art is packed, so GetSprite returns a
// blank sprite named as asked.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name) { return new Sprite { name = name }; }
    }
}
