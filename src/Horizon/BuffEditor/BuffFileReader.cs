/*
 * Rebuilds buff models from a token stream, in the order BuffFileWriter.Save writes them. The
 * public entry points differ only in where the text comes from: a buff id mapped to a Resources
 * path, a Resources path, or a file read from disk. Each wraps the text in a StringBuffer and
 * hands it to the private Read. That method reads the shared header, then a tail chosen by
 * buffType, and finally copies the header onto the model it created. Any change to the token order
 * must also be made in the writer, or every field after it shifts.
 */
namespace Horizon.BuffEditor
{
    using Horizon.Model;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public class BuffFileReader
    {
        public static BaseBuffModel Read(int buffID)
        {
            // Id 12 becomes "buff/12", which Resources.Load resolves to Resources/buff/12.txt, the
            // file Save writes for that id.
            var file = "buff/" + buffID;
            return Read(file);
        }

        public static BaseBuffModel ReadSkillData(string file)
        {
            // Takes an ordinary file-system path and reads the whole file, bypassing Resources.
            StreamReader sr = new StreamReader(file);
            string text = sr.ReadToEnd();
            StringBuffer sb = new StringBuffer(text);
            return Read(sb);
        }

        public static BaseBuffModel Read(string file)
        {
            // Resources.Load paths omit the extension. A missing asset yields null, which is
            // handled below by logging and returning null.
            TextAsset txt = (TextAsset)UnityEngine.Resources.Load(file);
            if (txt == null)
            {
                UnityEngine.Debug.LogError("buff is null : " + file);
                return null;
            }
            StringBuffer sb = new StringBuffer(txt.text);
            return Read(sb);
        }
        private static BaseBuffModel Read(StringBuffer sb)
        {
            BaseBuffModel buffModel = null;

            // Header tokens are kept in locals because the concrete model class is known only once
            // buffType has been read.
            int id = sb.GetInt();
            string name = sb.GetString();
            string discription = sb.GetString();
            string img = sb.GetString();
            string effect = sb.GetString();
            string sound = sb.GetString();
            int effectSocketID = sb.GetInt();
            float duration = sb.GetFloat();
            var buffType = (BuffType)sb.GetInt();
            var buffTargetType = (BuffTargetType)sb.GetInt();
            // The end-buff list is stored as a count, then an opening mark, one bracketed id per
            // entry and a closing mark, and each Jump here pairs with one SetMark in the writer.
            // For example, two ids 3 and 7 read as 2, {, [, 3, ], [, 7, ], }.
            List<int> endBuffList = new List<int>();
            int count = sb.GetInt();
            sb.Jump();
            for (int i = 0; i < count; i++)
            {
                sb.Jump();
                endBuffList.Add(sb.GetInt());
                sb.Jump();
            }
            sb.Jump();
            // The model object is created only inside this switch, so every buffType value in the
            // data needs a case here, or the header assignments below have no model to write to.
            switch (buffType)
            {
                case BuffType.Attribute:
                    // Reads interval, positive, add type and max, then the fields of the single
                    // AttributeBuffItem stored in buffItemList.
                    buffModel = new AttributeBuffModel();
                    ((AttributeBuffModel)buffModel).interval = sb.GetFloat();
                    ((AttributeBuffModel)buffModel).positive = sb.GetBool();
                    ((AttributeBuffModel)buffModel).buffAddType = (BuffAddType)sb.GetInt();
                    ((AttributeBuffModel)buffModel).max = sb.GetInt();
                    var temp = new AttributeBuffItem();
                    temp.attributeType = (AttributeType)sb.GetInt();
                    temp.recover = sb.GetBool();
                    temp.once = sb.GetBool();
                    temp.isAdd = sb.GetBool();
                    temp.value = sb.GetInt();
                    ((AttributeBuffModel)buffModel).buffItemList = temp;
                    break;
                case BuffType.Halo:
                    // The Halo tail holds the interval, the area shape, and then a count-prefixed,
                    // mark-wrapped list of items, each with a target type, target number and buff
                    // id.
                    buffModel = new HaloBuffModel();
                    ((HaloBuffModel)buffModel).interval = sb.GetFloat();
                    ((HaloBuffModel)buffModel).areaShapeInfo = GetAreaShapeInfo(sb);

                    int count2 = sb.GetInt();
                    sb.Jump();
                    for (int i = 0; i < count2; i++)
                    {
                        HaloBuffItem haloBuffItem = new HaloBuffItem();
                        sb.Jump();
                        haloBuffItem.targetType = (TargetType)sb.GetInt();
                        haloBuffItem.targetNumber = sb.GetInt();
                        haloBuffItem.buffID = sb.GetInt();
                        sb.Jump();
                        ((HaloBuffModel)buffModel).haloBuffItemList.Add(haloBuffItem);
                    }
                    sb.Jump();
                    break;
                case BuffType.Immune:
                    buffModel = new ImmuneBuffModel();
                    ((ImmuneBuffModel)buffModel).immuneType = (ImmuneType)sb.GetInt();
                    ((ImmuneBuffModel)buffModel).once = sb.GetBool();
                    break;
                case BuffType.Shield:
                    buffModel = new ShieldBuffModel();
                    ((ShieldBuffModel)buffModel).isPrecent = sb.GetBool();
                    ((ShieldBuffModel)buffModel).isReboundDamage = sb.GetBool();
                    ((ShieldBuffModel)buffModel).hp = sb.GetFloat();
                    ((ShieldBuffModel)buffModel).max = sb.GetInt();
                    break;
                case BuffType.State:
                    buffModel = new StateBuffModel();
                    ((StateBuffModel)buffModel).animation = sb.GetString();
                    ((StateBuffModel)buffModel).stateBuffType = (StateBuffType)sb.GetInt();
                    // addBloodPercent is present only for DamageAddBlood, matching the writer, so
                    // other state buffs leave the next token alone.
                    if (((StateBuffModel)buffModel).stateBuffType == StateBuffType.DamageAddBlood)
                    {
                        ((StateBuffModel)buffModel).addBloodPercent = sb.GetInt();
                    }
                    break;
                case BuffType.Clear:
                    buffModel = new ClearBuffModel();
                    // The Clear tail uses the same count-and-marks layout as the end-buff list.
                    int count1 = sb.GetInt();
                    sb.Jump();
                    for (int i = 0; i < count1; i++)
                    {
                        sb.Jump();
                        ((ClearBuffModel)buffModel).clearBuffIDList.Add(sb.GetInt());
                        sb.Jump();
                    }
                    sb.Jump();
                    break;
            }
            buffModel.id = id;
            buffModel.name = name;
            buffModel.discription = discription;
            buffModel.img = img;
            buffModel.effect = effect;
            buffModel.finishSound = sound;
            buffModel.effectSocketID = effectSocketID;
            buffModel.duration = duration;
            buffModel.buffType = buffType;
            buffModel.buffTargetType = buffTargetType;
            buffModel.endBuffList.AddRange(endBuffList);

            return buffModel;
        }

        private static BaseShapeInfo GetAreaShapeInfo(StringBuffer sb)
        {
            // A shape is its type number followed by its dimensions. Sector reads halfAngle before
            // radius, and the rectangles read width before length, the order in which
            // SetAreaShapeInfo writes them.
            ShapeType shape = (ShapeType)sb.GetInt();

            if (shape == ShapeType.round)
            {
                var temp = new RoundShape();
                temp.radius = sb.GetFloat();
                return temp;
            }
            else if (shape == ShapeType.half_halfRectangle)
            {
                var temp = new HalfHalfRectangleShape();
                temp.width = sb.GetFloat();
                temp.length = sb.GetFloat();
                return temp;
            }
            else if (shape == ShapeType.sector)
            {
                var temp = new SectorShape();
                temp.halfAngle = sb.GetFloat();
                temp.radius = sb.GetFloat();
                return temp;
            }
            else if (shape == ShapeType.halfRectangle)
            {
                var temp = new HalfRectangleShape();
                temp.width = sb.GetFloat();
                temp.length = sb.GetFloat();
                return temp;
            }
            else if (shape == ShapeType.rectangle)
            {
                var temp = new RectangleShape();
                temp.width = sb.GetFloat();
                temp.length = sb.GetFloat();
                return temp;
            }
            else
            {
                // An unknown shape type consumes no further tokens and leaves the halo with a null
                // shape.
                return null;
            }
        }
    }
}
