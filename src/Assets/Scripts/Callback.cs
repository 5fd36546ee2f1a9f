//A popup's answer: true for the first button
public delegate void Callback(bool Choice);
