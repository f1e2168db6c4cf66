/*
 * OnInit stores the event model and the owning character, which subclasses read in OnEventStart.
 * The container field is assigned from outside and not in this class.
 */
using Horizon.Model;
using Valsania.Entity;

namespace Valsania.Components
{
    public class BaseSAEvent
    {
        public BaseSkillEventModel model;
        public SkillEventType skillEventType;
        protected CharacterEntity _entity;
        public SkillEventContainer container;


        public  BaseSAEvent()
        {
        }

        public virtual void OnInit(BaseSkillEventModel model,CharacterEntity entity)
        {
            this.model = model;
            this._entity = entity;
        }

        public virtual void OnEventStart()
        {
        }
    }
}
