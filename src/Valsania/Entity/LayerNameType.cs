/*
 * String constants naming layers. BaseStageEntity passes StageObject to SetLayer for models with
 * isStageLayer set; the other constants are not used in the code shown.
 */
namespace Valsania.Entity
{
    // hierarchy物体排序
    public class LayerNameType
    {
        public const string StageObject = "StageObject";
        public const string CharacterEffect = "CharacterEffect";
        public const string SceneEffect = "SceneEffect";
        public const string UI = "UI";
        public const string SceneTerran = "SceneTerran";
        public const string SceneObject = "SceneObject";
        public const string SceneDecoration = "SceneDecoration";
        public const string Water = "Water";
        public const string Player = "Player";
        public const string Enemy = "Enemy";
        public const string NPC = "NPC";
        public const string UI3D = "UI3D";
        public const string COVERUI = "CoverUI";
        public const string NoRender = "NoRender";
        public const string Fog = "Fog";
        public const string Wall = "Wall";
        public const string Default = "Default";
        /// <summary>
        /// These constants have lower-case names while their values start with a capital, so code
        /// must use the constant name exactly as spelled.
        /// </summary>
        public const string terrian = "Terrian";
        public const string blocks = "Blocks";
        public const string guard = "Guard";
        public const string callEntity = "CallEntity";
        public const string door = "Door";
        public const string Shuijing = "Shuijing";
    }
}
