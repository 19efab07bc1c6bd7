// The type of Director's unused _timer field.
public class EventTimer
{
}
