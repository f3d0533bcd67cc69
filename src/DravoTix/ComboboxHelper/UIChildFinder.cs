using System;
using System.Windows;
using System.Windows.Media;

namespace ComboboxHelper
{
    public static class UIChildFinder
    {
        /// https://stackoverflow.com/questions/29030468/find-child-controls-of-a-control-in-wpf

        /// <summary>
        /// Finds a Child of a given item in the visual tree. 
        /// </summary>
        /// <param name="reference">A direct parent of the queried item.</param>
        /// <param name="childType">The type of the queried item.</param>
        /// <param name="childName">x:Name or Name of child. </param>
        /// <returns>The first child item that matches the submitted type parameter. 
        /// If not matching item can be found, 
        /// null is being returned.</returns>
        public static DependencyObject FindChild(this DependencyObject reference, Type childType, string childName)
        {
            DependencyObject foundChild = null;
            // A null reference returns null.
            if (reference != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(reference);
                for (int i = 0; i < childrenCount; i++)
                {
                    var child = VisualTreeHelper.GetChild(reference, i);
                    // If the child is not of the request child type child
                    if (child.GetType() != childType)
                    {
                        // Only children of another type are searched deeper. A child of the
                        // requested type whose name differs is skipped together with everything
                        // below it.
                        foundChild = child.FindChild(childType, childName);
                        if (foundChild != null) break;
                    }
                    else if (!string.IsNullOrEmpty(childName))
                    {
                        var frameworkElement = child as FrameworkElement;
                        if (frameworkElement != null && frameworkElement.Name == childName)
                        {
                            foundChild = child;
                            break;
                        }
                        else continue;
                    }
                    else
                    {
                        // child element found.
                        foundChild = child;
                        break;
                    }
                }
            }
            return foundChild;
        }
    }
}
