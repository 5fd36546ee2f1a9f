//What a new UI popup's buttons call: hide the popup, then the popup's callback
public class PopupSingleState
{
    public SimpleCallback Callback;
}

public class PopupSingleExit
{
    PopupSingleState State;

    public PopupSingleExit(PopupSingleState TheState)
    {
        State = TheState;
    }

    public virtual void Invoke()
    {
        Menus.Menu.PopupMenu.SetActive(false);
        State.Callback();
    }
}

public class PopupChoiceState
{
    public Callback Callback;
}

public class PopupChoiceYes
{
    PopupChoiceState State;
    Menus Menu;

    public PopupChoiceYes(PopupChoiceState TheState, Menus TheMenu)
    {
        State = TheState;
        Menu = TheMenu;
    }

    public virtual void Invoke()
    {
        Menu.PopupMenu.SetActive(false);
        State.Callback(true);
    }
}

public class PopupChoiceNo
{
    PopupChoiceState State;
    Menus Menu;

    public PopupChoiceNo(PopupChoiceState TheState, Menus TheMenu)
    {
        State = TheState;
        Menu = TheMenu;
    }

    public virtual void Invoke()
    {
        Menu.PopupMenu.SetActive(false);
        State.Callback(false);
    }
}
