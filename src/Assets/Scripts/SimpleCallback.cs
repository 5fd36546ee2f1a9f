//A popup's close: no answer (the same type as System.Action, which the popups are also handed)
global using SimpleCallback = System.Action;
