using PririLix.Core.Common;
using PririLix.Messages;
using PririLix.Player;
using UnityEngine;

// устанавливает начальное поведние робота сразу после его заружки, начальный статус и т.д. - вешается на Body
public class ModuleInitializer : Module<PlayerModel>
{
    public void Init(float animTime)
    {
        SetAnimation(animTime);
        SetWeapons();
    }

    // устанавливаем оружие
    private void SetWeapons()
    {
        model.SetWeapons();
    }

    // проигрывание анимаций сразу после заружки сцены
    private void SetAnimation(float animTime)
    {
        var anim = GetComponent<Animation>();
        // Starts Idle at a given time, so robots loaded together need not play it in step.
        anim["Idle"].time = animTime; 
        anim.Play("Idle");
    }
}
