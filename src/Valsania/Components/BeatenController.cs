/*
 * Moves a hit CharacterEntity along one of three scripted paths and can flash its sprite.
 * BeatenBack, Attract and Breakup only record their parameters and set the move type. OnUpdate,
 * called once per frame, applies the movement for that type. When a move ends, OnUpdate puts the
 * entity in IdleState, plays its idle animation and sets the type to NOT_MOVE. A later call
 * replaces any move already in progress, and the entity field must be assigned before any call
 * except Bright.
 */
using System;
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Components
{
    public class BeatenController : System.Object
    {
        /// <summary>
        /// Must be set by the owner, because every method except Bright reads the entity's
        /// transform or position.
        /// </summary>
        public CharacterEntity entity;

        private float _speed;  
        private float _duration;
        private float _ySpeed;
        /// <summary>
        /// The remaining time at which the BACK arc stops rising and starts falling.
        /// </summary>
        private float _halfDuration;

        private BeatenMoveType _beatenMoveType;
        private Vector3 _attractTargetPosition;

        private Vector3 _direction;

        public BeatenController()
        {

        }

        /// <summary>
        /// Example: duration 1 and speed 4 give about 0.5 s rising and 0.5 s falling at 1 unit/s,
        /// so y ends near its start while x advances about 4 units, capped at 8.8.
        /// </summary>
        public void BeatenBack(float duration, float speed)
        {
            _speed = speed;
            _duration = duration;
            _ySpeed = 1f;
            _halfDuration = _duration / 2f;

            _beatenMoveType = BeatenMoveType.BACK;
        }

        public void Attract(Vector3 targetPosition, float percent)
        {
            _beatenMoveType = BeatenMoveType.ATTRACT;
            // The target is fixed here, part way from the current position: percent 0.5 gives the
            // midpoint.
            _attractTargetPosition = Vector3.Lerp(this.entity.go.transform.position, targetPosition, percent);
        }

        public void Bright(SpriteRenderer render)
        {
            Main.GetInstance().StartCoroutine(BrightCor(render));
        }

       public void Breakup(float duration, float speed, Vector3 attackerPos)
        {
            // If the entity stands exactly on the attacker, normalizing gives a zero vector, so
            // the timer runs down without moving it.
            _direction = (entity.GetPosition() - attackerPos).normalized;
            _beatenMoveType = BeatenMoveType.BREAK_UP;
            _speed = speed;
            _duration = duration;
        }

        System.Collections.IEnumerator BrightCor(SpriteRenderer render)
        {
            // Colour components above 1 over-brighten the sprite; alpha is copied from the
            // renderer.
            render.material.color = new Color(3f,3f,3f,render.color.a);
            yield return new WaitForSeconds(0.2f);
            // Unity's null comparison also catches a renderer destroyed during the wait.
            if(render != null)
                render.material.color = new Color(1f,1f,1f,render.color.a); 
        }

        public void OnUpdate()
        {
            if (_beatenMoveType == BeatenMoveType.BACK)
            {
                // With speed 0 this branch does nothing, so the timer never runs out and the type
                // stays BACK until another call replaces it.
                if (_speed != 0)
                {
                    float x = this.entity.go.transform.position.x;
                    x += Time.deltaTime * _speed;

                    if (x > 8.8f)
                    {
                        x = 8.8f;
                    }

                    float y = this.entity.go.transform.position.y;

                    if (_duration > _halfDuration)
                    {
                        y += Time.deltaTime * _ySpeed;
                    }
                    else
                    {
                        y -= Time.deltaTime * _ySpeed;
                    }

                    this.entity.go.transform.position = new Vector3(x, y, this.entity.go.transform.position.z);

                    _duration -= Time.deltaTime;

                    if (_duration <= 0)
                    {
                        this.entity.state = StateType.IdleState;
                        this.entity.PlayIdleAnimation(true);
                        _speed = 0f;

                        _beatenMoveType = BeatenMoveType.NOT_MOVE;
                    }
                }
            }
            else if (_beatenMoveType == BeatenMoveType.ATTRACT)
            {
                // Each frame closes a fraction deltaTime*5 of the remaining gap, so the entity
                // slows near the target; the move ends within about 0.71 units (squared distance
                // 0.5).
                this.entity.go.transform.position = Vector3.Lerp(this.entity.go.transform.position, _attractTargetPosition, Time.deltaTime * 5);

                if ((this.entity.go.transform.position - _attractTargetPosition).sqrMagnitude < 0.5f)
                {
                    this.entity.state = StateType.IdleState;
                    this.entity.PlayIdleAnimation(true);

                    _beatenMoveType = BeatenMoveType.NOT_MOVE;
                }
            }
            else if (_beatenMoveType == BeatenMoveType.BREAK_UP)
            {
                if (_speed != 0)
                {
                    this.entity.go.transform.position = this.entity.go.transform.position + _direction * Time.deltaTime * _speed;

                    _duration -= Time.deltaTime;

                    if (_duration <= 0)
                    {
                        this.entity.state = StateType.IdleState;
                        this.entity.PlayIdleAnimation(true);
                        _speed = 0f;
                        _duration = 0f;


                        _beatenMoveType = BeatenMoveType.NOT_MOVE;
                    }
                }
            }
        }
    }
}
