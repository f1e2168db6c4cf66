/*
 * Serializes a buff model into a token stream and writes it to Resources/buff/<id>.txt under
 * Application.dataPath, the layout BuffFileReader parses back. Save writes the common header, then
 * the end-buff id list wrapped in marks, then a tail chosen by buffType. It then writes the whole
 * buffer to disk in one go, replacing any earlier file for that id. SetAreaShapeInfo serializes a
 * halo's area shape within that tail.
 */
namespace Horizon.BuffEditor
{
    using Horizon.Model;
    using System.IO;
    using UnityEngine;

    public class BuffFileWriter
    {
        public static void Save(BaseBuffModel buffModel)
        {
            // The trailing slash matters because the file name is appended by plain concatenation,
            // so id 12 yields <dataPath>/Resources/buff/12.txt.
            string path = Path.Combine(Application.dataPath, "Resources/buff/");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string file = path + buffModel.id + ".txt";

            // Tokens accumulate in memory and reach disk only after every field is written, so an
            // exception while building leaves any existing file untouched.
            StringBuffer sb = new StringBuffer(string.Empty);

            sb.SetInt(buffModel.id);
            sb.SetString(buffModel.name);
            sb.SetString(buffModel.discription);
            sb.SetString(buffModel.img);
            sb.SetString(buffModel.effect);
            sb.SetString(buffModel.finishSound);
            sb.SetInt(buffModel.effectSocketID);
            sb.SetFloat(buffModel.duration);
            sb.SetInt((int)buffModel.buffType);
            sb.SetInt((int)buffModel.buffTargetType);
            // The count comes first, then the marks. The reader loops count times, and its Jump
            // calls skip the {, [, ] and } written here, so counts and marks must stay in step.
            int endcount = buffModel.endBuffList.Count;
            sb.SetInt(endcount);
            sb.SetMark("{");
            for (int i = 0; i < endcount; i++)
            {
                sb.SetMark("[");
                sb.SetInt(buffModel.endBuffList[i]);
                sb.SetMark("]");
            }
            sb.SetMark("}");
            // Each case casts to the class matching buffType, so a model whose class disagrees
            // with its buffType throws InvalidCastException before anything is written.
            switch (buffModel.buffType)
            {
                case BuffType.Attribute:
                    var attributeBuffModel = (AttributeBuffModel)buffModel;
                    sb.SetFloat(attributeBuffModel.interval);
                    sb.SetBool(attributeBuffModel.positive);
                    sb.SetInt((int)attributeBuffModel.buffAddType);
                    sb.SetInt(attributeBuffModel.max);
                    // buffItemList holds one AttributeBuffItem, written field by field in the
                    // order the reader assigns them.
                    sb.SetInt((int)attributeBuffModel.buffItemList.attributeType);
                    sb.SetBool(attributeBuffModel.buffItemList.recover);
                    sb.SetBool(attributeBuffModel.buffItemList.once);
                    sb.SetBool(attributeBuffModel.buffItemList.isAdd);
                    sb.SetInt(attributeBuffModel.buffItemList.value);
                    break;
                case BuffType.Halo:
                    var haloBuffModel = ((HaloBuffModel)buffModel);
                    sb.SetFloat(haloBuffModel.interval);
                    // The shape sits between the interval and the item count, matching where the
                    // reader calls GetAreaShapeInfo.
                    SetAreaShapeInfo(sb, haloBuffModel.areaShapeInfo);
                    int count = haloBuffModel.haloBuffItemList.Count;
                    sb.SetInt(count);
                    sb.SetMark("{");
                    for (int i = 0; i < count; i++)
                    {
                        sb.SetMark("[");
                        sb.SetInt((int)haloBuffModel.haloBuffItemList[i].targetType);
                        sb.SetInt(haloBuffModel.haloBuffItemList[i].targetNumber);
                        sb.SetInt(haloBuffModel.haloBuffItemList[i].buffID);
                        sb.SetMark("]");
                    }
                    sb.SetMark("}");
                    break;
                case BuffType.Immune:
                    var immuneBuffModel = (ImmuneBuffModel)buffModel;
                    sb.SetInt((int)immuneBuffModel.immuneType);
                    sb.SetBool(immuneBuffModel.once);
                    break;
                case BuffType.Shield:
                    var shieldBuffModel = (ShieldBuffModel)buffModel;
                    sb.SetBool(shieldBuffModel.isPrecent);
                    sb.SetBool(shieldBuffModel.isReboundDamage);
                    sb.SetFloat(shieldBuffModel.hp);
                    sb.SetInt(shieldBuffModel.max);
                    break;
                case BuffType.State:
                    var stateBuffModel = (StateBuffModel)buffModel;
                    sb.SetString(stateBuffModel.animation);
                    sb.SetInt((int)stateBuffModel.stateBuffType);
                    // Written only for DamageAddBlood, so the token count matches what the reader
                    // expects for each state type.
                    if (stateBuffModel.stateBuffType == StateBuffType.DamageAddBlood)
                    {
                        sb.SetInt(stateBuffModel.addBloodPercent);
                    }
                    break;
                case BuffType.Clear:
                    var clearBuffModel = (ClearBuffModel)buffModel;
                    int count1 = clearBuffModel.clearBuffIDList.Count;
                    sb.SetInt(count1);
                    sb.SetMark("{");
                    for (int i = 0; i < count1; i++)
                    {
                        sb.SetMark("[");
                        sb.SetInt(clearBuffModel.clearBuffIDList[i]);
                        sb.SetMark("]");
                    }
                    sb.SetMark("}");
                    break;
            }
            // Any write error is logged, so a failed save leaves a trace.
            try
            {

                // An append value of false truncates an existing file, so each save fully replaces
                // the buff's previous data.
                StreamWriter sw = new StreamWriter(file, false);
                sw.Write(sb.GetData());
                sw.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        private static void SetAreaShapeInfo(StringBuffer sb, BaseShapeInfo areaShapeInfo)
        {
            // Reading aoeShapeType requires a non-null shape. The type number goes first so the
            // reader can choose which dimensions follow.
            ShapeType shape = areaShapeInfo.aoeShapeType;
            sb.SetInt((int)shape);

            // Each branch casts to the class for its shape type. For a type not listed, only the
            // number is written, which the reader turns into a null shape.
            if (shape == ShapeType.round)
            {
                var roundShape = (RoundShape)areaShapeInfo;
                sb.SetFloat(roundShape.radius);
            }
            else if (shape == ShapeType.half_halfRectangle)
            {
                var temp = (HalfHalfRectangleShape)areaShapeInfo;
                sb.SetFloat(temp.width);
                sb.SetFloat(temp.length);
            }
            else if (shape == ShapeType.sector)
            {
                var temp = (SectorShape)areaShapeInfo;
                // The order is fixed as halfAngle then radius, the order in which GetAreaShapeInfo
                // reads them.
                sb.SetFloat(temp.halfAngle);
                sb.SetFloat(temp.radius);
            }
            else if (shape == ShapeType.halfRectangle)
            {
                var temp = (HalfRectangleShape)areaShapeInfo;
                sb.SetFloat(temp.width);
                sb.SetFloat(temp.length);
            }
            else if (shape == ShapeType.rectangle)
            {
                var temp = (RectangleShape)areaShapeInfo;
                sb.SetFloat(temp.width);
                sb.SetFloat(temp.length);
            }
        }
    }
}
