/*
 * Checks the value rules of Data, Parametro and Sentencia with no database behind them: how
 * ParsearDato turns read values into typed ones, and how FormatearParametro and Parametro write
 * values as SQL text. It also checks that iReal maps languages to codes.
 */
using System;
using System.Globalization;
using System.Threading;
using RalsaZa;
using TorveNia;

public class DataRulesTests
{
    // No connection is opened: the value rules need none.
    readonly Data _Data = new Data("Server=127.0.0.1,1;", DBTipo.MSSQL);

    [Fact]
    public void ParsearDatoReadsDatabaseValues()
    {
        // DBNull.Value becomes the type's default, which is 0 for long and null for string. A
        // plain null asked for as string gives String.Empty instead, as a later line shows.
        Assert.Equal(0L, _Data.ParsearDato<long>(DBNull.Value));
        Assert.Null(_Data.ParsearDato<string>(DBNull.Value));
        Assert.Equal(15L, _Data.ParsearDato<long>("15"));
        // Values are converted between types, not only cast: the long 7 becomes the int 7 and the
        // text "3" becomes a byte.
        Assert.Equal(7, _Data.ParsearDato<int>(7L));
        Assert.Equal((byte)3, _Data.ParsearDato<byte>("3"));
        Assert.Equal(String.Empty, _Data.ParsearDato<string>(null));
        Assert.Equal("12", _Data.ParsearDato<string>(12));
        Assert.True(_Data.ParsearDato<bool>(true));
        Assert.Equal(1.5m, _Data.ParsearDato<decimal>(1.5m));
        // Text that is not a number throws FormatException rather than falling back to the
        // default.
        Assert.Throws<FormatException>(() => _Data.ParsearDato<int>("x"));
    }

    [Fact]
    public void FormatearParametroSendsNoValueAsNull()
    {
        // Values that mean no value are sent as the SQL word null. These are zero and negative
        // longs and DateTime.MinValue, while 9 goes as 9 and booleans go as 1 and 0.
        Assert.Equal("null", _Data.FormatearParametro(0L).Valor);
        Assert.Equal("null", _Data.FormatearParametro(-4L).Valor);
        Assert.Equal("9", _Data.FormatearParametro(9L).Valor);
        Assert.Equal("null", _Data.FormatearParametro(DateTime.MinValue).Valor);
        Assert.Equal("1", _Data.FormatearParametro(true).Valor);
        Assert.Equal("0", _Data.FormatearParametro(false).Valor);
        // A date is sent as quoted text that runs only down to the minute, so the seconds of the
        // value are dropped and EsString is set.
        Parametro fecha = _Data.FormatearParametro(new DateTime(2021, 3, 5, 14, 7, 59));
        Assert.True(fecha.EsString);
        Assert.Equal("'20210305 14:07'", fecha.Valor);
    }

    [Fact]
    public void FormatearParametroWritesDecimalPoint()
    {
        CultureInfo before = Thread.CurrentThread.CurrentCulture;
        // This culture writes 1.5 with a comma. The test expects a point regardless, and the
        // finally block restores the thread culture so later tests on the thread are not affected.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
        try
        {
            Assert.Equal("1.5", _Data.FormatearParametro(1.5).Valor);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = before;
        }
    }

    [Fact]
    public void ParametroQuotesTextOnly()
    {
        // The flag true quotes the text and doubles each apostrophe, and a null text gives two
        // quotes. Without the flag the text is kept as given and EsString is false.
        Assert.Equal("'O''Neil'", new Parametro("O'Neil", true).Valor);
        Assert.Equal("''", new Parametro(null, true).Valor);
        Parametro numero = new Parametro("O'Neil");
        Assert.False(numero.EsString);
        Assert.Equal("O'Neil", numero.Valor);
    }

    [Fact]
    public void AgregarParametroKeepsOrder()
    {
        Sentencia sentencia = new Sentencia();
        sentencia.AgregarParametro(new Parametro("a", true));
        sentencia.AgregarParametro(null);
        sentencia.AgregarParametro(new Parametro("3"));
        // Parameters keep the order they were added in, and a null entry stays in its place rather
        // than being skipped.
        Assert.Equal(new[] { "'a'", null, "3" }, Array.ConvertAll(sentencia.Parametros, p => p == null ? null : p.Valor));
    }

    [Fact]
    public void GetLanguageCodeGivesIsoCodes()
    {
        // No connection is made here either. GetLanguageCode gives a bare code for English and
        // Bulgarian and a code with a region for the two Spanish variants.
        iReal ireal = new iReal("Server=127.0.0.1,1;", DBTipo.MSSQL, "http://media/");
        Assert.Equal("en", ireal.GetLanguageCode(TextToSpeechLanguage.English));
        Assert.Equal("es-ES", ireal.GetLanguageCode(TextToSpeechLanguage.Spanish));
        Assert.Equal("es-LA", ireal.GetLanguageCode(TextToSpeechLanguage.SpanishLA));
        Assert.Equal("bg", ireal.GetLanguageCode(TextToSpeechLanguage.Bulgarian));
    }
}
