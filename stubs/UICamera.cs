// Stand-in for NGUI's UICamera: the finger whose press is being delivered.
public class UICamera { public static int currentTouchID; }
