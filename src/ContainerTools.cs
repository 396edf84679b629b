/*
 * Walks a chain where each container yields one content, and that content may itself be a
 * container, flattening the chain into an array from the outermost content inward.
 */
using System.Collections.Generic;
public class ContainerTools
{
    public static IContent[] GetAllContents(IContainer container)
    {
        List<IContent> mContents = new List<IContent>();
        IContent cont = container.GetContents();
        mContents.Add(cont);
        if (cont is IContainer)
        {
            mContents.AddRange(GetAllContents((IContainer)cont));
        }
        return mContents.ToArray();
    }

    public static T[] GetAllContents<T>(IContainer container) where T:IContent
    {
        List<T> mContents = new List<T>();
        IContent cont = container.GetContents();
        // A content that isn't a T is left out but still descended into, so a T nested below it is
        // found.
        if (cont is T)
        {
            mContents.Add((T)cont);
        }

        if (cont is IContainer)
        {
            mContents.AddRange(GetAllContents<T>((IContainer)cont));
        }
        return mContents.ToArray();
    }
}
