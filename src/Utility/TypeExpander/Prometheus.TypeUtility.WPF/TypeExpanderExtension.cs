using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Prometheus.TypeUtility
{
    /// <summary>
    /// Расширения для преоброзования типов. Расширение позволяет задавать весьма сложные выражения для указания свойств.
    /// Например "Full.Name". Также расширения делают попытку преоброзовать значение в нужный тип, если этот тип отличается.
    /// </summary>
    public static class TypeExpanderExtension
    {

        #region Получение подтверждения наличия элемента с определенным именем

        /// <summary>
        /// простая проверка наличиия свойства (с учетом регистра) в объекте.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        static bool SimpleHasProperty(this Object obj, string property)
        {
            // The lookup is case-sensitive and sees public properties only, so "name" will not
            // match "Name".
            var prop = obj.GetType().GetProperty(property);
            return prop != null;
        }

        /// <summary>
        /// Проверяет наличие свойства в объекте. Имя свойства может быть очень длиным, например.
        /// ((БизнесОбъекта)).(ТабельныйНомер).(Сотрудник.РабочийТелефон.НомерТелефона.)
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        public static bool HasProperty(this Object obj, string property)
        {
            //если объекта не существует, то он автоматически не содержит и никакого свойства
            if (obj == null)
                return false;

            //если нет имени свойства, то и содержать нечего
            if (string.IsNullOrEmpty(property))
                return true;

            // Only the first dot splits the path: "Full.Name" becomes "Full" here and "Name" in
            // the recursive call, so the depth equals the number of dots.
            int pointIndex = property.IndexOf(".", StringComparison.Ordinal);

            //если нету вложенных свойств, то выполняем простую проверку наличия свойства.
            if (pointIndex == -1)
                return SimpleHasProperty(obj, property);

            //имя свойства
            string currentProp = property.Substring(0, pointIndex);

            //простая проверка наличия свойства
            if (!SimpleHasProperty(obj, currentProp))
                return false;

            //получаем свойство
            var childVal = GetSimpleProperty(obj, currentProp);

            //построение подуровня свойств
            string lowerProperty = property.Substring(pointIndex + 1);
            // If an intermediate value is null, the recursion returns false instead of throwing.
            return HasProperty(childVal, lowerProperty);
        }

        #endregion

        #region Установка значений свойств по выражению

        /// <summary>
        /// Устанавливает значение свойства по имени. Учитывается регистр в имени
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="property"></param>
        /// <param name="value"></param>
        static void SetSimpleProperty(this Object obj, string property, object value)
        {
            var prop = obj.GetType().GetProperty(property);

            if (prop != null)
            {
                //установка значения проперти
                prop.SetValue(obj, value, null);
                return;
            }

            // A missing property throws rather than being skipped, so a mistyped path fails at the
            // first unknown segment.
            throw new InvalidOperationException(string.Format("Свойство {0} не найдено", property));
        }

        /// <summary>
        /// Устанавливает значение свойства. Имя свойства может быть сложным.
        /// </summary>
        public static void SetProperty(this Object obj, string property, object value)
        {
            // An empty path sets nothing and does not throw.
            if (string.IsNullOrEmpty(property))
                return;

            var pointIndex = property.IndexOf(".", StringComparison.Ordinal);

            //установка свойства
            if (pointIndex == -1)
            {
                SetSimpleProperty(obj, property, value);
                return;
            }

            // вложенное свойство

            //имя свойства
            var currentProp = property.Substring(0, pointIndex);

            //получаем свойство
            var childVal = GetSimpleProperty(obj, currentProp);

            //построение подуровня свойств
            string lowerProperty = property.Substring(pointIndex + 1);

            // The nested value is changed before it is written back; if the order is reversed, a
            // struct copy would keep the old value.
            childVal.SetProperty(lowerProperty, value);

            //значимый тип получен копией, поэтому записываем его обратно
            if (childVal is ValueType)
                SetSimpleProperty(obj, currentProp, childVal);
        }

        #endregion


        #region Получение значений свойств по выражению

        /// <summary>
        /// Возвращает свойство по имени. Учитывает регистр в имени.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        static object GetSimpleProperty(this Object obj, string property)
        {
            // A null obj throws NullReferenceException here, which is how a null intermediate
            // value in a path fails.
            var prop = obj.GetType().GetProperty(property);

            if (prop != null)
            {
                //получение значения проперти
                return prop.GetValue(obj, null);
            }

            throw new InvalidOperationException(string.Format("Свойство {0} не найдено", property));
        }

        /// <summary>
        /// Получает значение свойства по выражению. Значение возвращается как строго заданный тип
        /// </summary>
        public static TValType GetProperty<TValType>(this Object obj, string property)
        {
            // This is a plain cast, not a conversion: a boxed int read as long throws
            // InvalidCastException. Use CastOrConvert when the types differ.
            return (TValType)GetProperty(obj, property);
        }

        public static object GetPropertyOrNull(this Object obj, string propName)
        {
            try
            {
                // Every exception is swallowed, so a missing property, a null link or a getter
                // that throws all return null, the same as a property whose value is null.
                return GetProperty(obj, propName);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Получает значение свойства по выражению
        /// </summary>
        public static object GetProperty(this Object obj, string property)
        {
            // An empty path returns the object itself, so "" addresses the root.
            if (string.IsNullOrEmpty(property))
                return obj;

            int pointIndex = property.IndexOf(".", StringComparison.Ordinal);

            //если доступ непосредственно к свойству
            if (pointIndex == -1)
            {
                return GetSimpleProperty(obj, property);
            }

            //имя свойства
            string currentProp = property.Substring(0, pointIndex);

            //получаем свойство
            var childVal = GetSimpleProperty(obj, currentProp);

            //построение подуровня свойств
            string lowerProperty = property.Substring(pointIndex + 1);
            return GetProperty(childVal, lowerProperty);//получение по рекурсии
        }

        #endregion

        #region Приведение типов

        /// <summary>
        /// Кастит значение к нужному типу.
        /// </summary>
        /// <param name="obj">Значение.</param>
        /// <param name="toType">Тип назначения.</param>
        public static object CastOrConvert(this Object obj, Type toType)
        {
            if (obj == null)
                return null;

            // Only an exact type match returns early; a subclass instance still goes through
            // conversion.
            if (obj.GetType() == toType)
                return obj;

            if (toType == typeof(Visibility) && obj is Boolean)
            {
                // False maps to Collapsed, never to Hidden, so the element also gives up its
                // layout space.
                return ((Boolean)obj)
                    ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                // Attributes are looked up with inheritance on, and the last one found wins. If
                // that converter cannot take the source type, the code falls through to the enum
                // and IConvertible paths below.
                var typeConverterAttr = toType.GetCustomAttributes(typeof(TypeConverterAttribute), true).LastOrDefault()
                    as TypeConverterAttribute;
                if (typeConverterAttr != null)
                {
                    var converterType = Type.GetType(typeConverterAttr.ConverterTypeName);

                    var constr = converterType.GetConstructor(Type.EmptyTypes);
                    if (constr == null)
                        throw new InvalidOperationException("Trying to convert the value by type converter, which has no default constructor: " + converterType);

                    var converter = (TypeConverter)constr.Invoke(new object[0]);
                    if (converter.CanConvertFrom(obj.GetType()))
                        return converter.ConvertFrom(obj);
                }

                if (toType.IsEnum)
                {
                    try
                    {
                        // Parsing is case-sensitive. A numeric string such as "2" also parses, to
                        // the enum value 2.
                        return Enum.Parse(toType, obj.ToString(), false);
                    }
                    catch (ArgumentException)
                    {
                        // The original ArgumentException is not kept as the inner exception.
                        throw new SomethingInvalidException();
                    }
                }
                else if (toType.IsGenericType)
                {
                    // This catches Nullable<TEnum>, and it returns a boxed TEnum, which can be
                    // stored in a TEnum? property.
                    if (toType.GetGenericArguments()[0].IsEnum)
                    {
                        try
                        {
                            return Enum.Parse(toType.GetGenericArguments()[0], obj.ToString(), false);
                        }
                        catch (ArgumentException)
                        {
                            throw new SomethingInvalidException();
                        }
                    }
                    else
                    {
                        if (toType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            var objAsString = obj as string;
                            // An empty string becomes null for a nullable target, so a cleared
                            // text field clears the value. Otherwise the value is converted to the
                            // underlying type.
                            if (objAsString != null && objAsString == string.Empty)
                                return null;

                            toType = toType.GetGenericArguments()[0];
                        }

                        var convertible = obj as IConvertible;
                        if (convertible != null)
                            return convertible.ToType(toType, null);
                        else
                            return obj;
                    }
                }
                else
                {
                    if (toType == typeof(ImageSource) && obj is byte[])
                    {
                        return ConvertToImageSource((byte[])obj);
                    }

                    var convertible = obj as IConvertible;
                    if (convertible != null)
                        return convertible.ToType(toType, null);
                    else
                        return obj;
                }
            }

        }

        public static ImageSource ConvertToImageSource(this byte[] value)
        {
            BitmapImage image = new BitmapImage();
            using (MemoryStream stream = new MemoryStream(value))
            {
                image.BeginInit();
                // OnLoad makes EndInit read the whole stream; without it, the image would later
                // try to read a stream that has already been disposed.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            return image;
        }

        public static String ToHHMMSS(this TimeSpan ts)
        {
            // Gets a 2-digit version of the seconds
            string seconds = ts.Seconds.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2, '0');

            // Whole hours, days included
            int hours = (int)ts.TotalHours;

            // Minutes are padded only when hours are shown. For example, 26h 3m 4s gives
            // "26:03:04" because days fold into the hours, and 5m 7s gives "5:07".
            string result = string.Format(hours > 0 ? "{0:00}:{1}" : "{0}:{1}", ts.Minutes, seconds);

            // Prefix the result with the hours if any
            if (hours > 0)
                result = hours + ":" + result;

            return result;
        }

        public static T[] ToArray2<T>(this ObservableCollection<T> source)
        {
            // Returns a snapshot, so later changes to the collection do not affect the array.
            return source.ToArray();
        }

        public static ObservableCollection<T> ToObservableCollection<T>(
    this System.Collections.Generic.IEnumerable<T> source)
        {
            ObservableCollection<T> oc = new ObservableCollection<T>();
            // Items are added one at a time in source order. A null source throws here.
            foreach (var item in source)
            {
                oc.Add(item);
            }
            return oc;
        }

        #endregion
    }
}
