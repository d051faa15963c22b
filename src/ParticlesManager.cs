/*
 * Spawns visual effects at world positions from prefabs set on the component. The plain particle
 * burst destroys itself after three seconds. The three animated effects start their AnimSprite and
 * destroy their own object when it signals ANIM_COMPLETE. Each kind keeps only its latest instance
 * in a field, which the matching remove method destroys.
 */
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Engine;

public class ParticlesManager : MonoBehaviour
{
    public GameObject _particles_prefab;
    public GameObject _complete_object_effect;
    public GameObject _poi_effect_object;
    public GameObject _next_item_object;

    /// <summary>
    /// Each field holds only the most recent instance of its kind, so a second create overwrites it
    /// and remove reaches only the newest.
    /// </summary>
    private GameObject _particle_effect;
    private GameObject _fix_effect;
    private GameObject _poi_effect;
    private GameObject _ring_on_item;

    public void createParticle(Vector3 position)
    {
        _particle_effect = Instantiate(_particles_prefab, position, _particles_prefab.transform.rotation) as GameObject;
        // The lifetime is fixed at three seconds, whatever the particles themselves do.
        Destroy(_particle_effect, 3); 
    }

    public void createCompleteObjectEffect(Vector3 position)
    {
        _fix_effect = Instantiate(_complete_object_effect, position, _complete_object_effect.transform.rotation) as GameObject;
        _fix_effect.GetComponent<AnimSprite>().play();
        _fix_effect.GetComponent<AnimSprite>().addEventListener(CUSTOM_EVENT.ANIM_COMPLETE, onCompleteObjectEffectAnimationComplete);
    }

    public void createPoiEffect(Vector3 position)
    {
        _poi_effect = Instantiate(_poi_effect_object, position, _poi_effect_object.transform.rotation) as GameObject;
        _poi_effect.GetComponent<AnimSprite>().play();
        _poi_effect.GetComponent<AnimSprite>().addEventListener(CUSTOM_EVENT.ANIM_COMPLETE, onPoiEffectAnimationComplete);
    }

    public void createRingOnNextItemToCollect(Vector3 position)
    {
        _ring_on_item = Instantiate(_next_item_object, position, _next_item_object.transform.rotation) as GameObject;
        _ring_on_item.GetComponent<AnimSprite>().play();
        _ring_on_item.GetComponent<AnimSprite>().addEventListener(CUSTOM_EVENT.ANIM_COMPLETE, onNextItemAnimationComplete);
    }

    private void onCompleteObjectEffectAnimationComplete(BaseEvent evt)
    {
        // Destroys the object that raised the event rather than the field, so overlapping
        // instances each clean themselves up after the field has moved on.
        Destroy((GameObject)evt.currentTarget);
    }

    private void onPoiEffectAnimationComplete(BaseEvent evt)
    {
        Destroy((GameObject)evt.currentTarget);
    }

    private void onNextItemAnimationComplete(BaseEvent evt)
    {
        Destroy((GameObject)evt.currentTarget);
    }

    public void removeRingOnNextItemToCollect()
    {
        
        // Only the ring recorded last is destroyed; earlier rings are left to their own
        // animation-complete handler.
        Destroy(_ring_on_item);
    }

    public void removePoiEffect()
    {
        Destroy(_poi_effect);
    }

    public void removeParticleEffect()
    {
        Destroy(_particle_effect);
    }

    public void removeFixObjectEffect()
    {
        Destroy(_fix_effect);
    }
}
