# Stand-in for the XRechnung validator and invoice visualisation that the viewer's scripts start:
# checks that the invoice is well-formed XML and that its guideline ID names the configuration's
# version, and writes the result as the validator's report XML or as an HTML page.
import html, os, re, subprocess, sys, tempfile, xml.etree.ElementTree as ET

REP = "http://www.xoev.de/de/validator/varl/1"
GUIDELINE = ".//{urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100}GuidelineSpecifiedDocumentContextParameter/*"

def path(arg):
    return arg.replace("\\", "/")

def check(config, invoice):
    """Returns the list of error messages; empty when the invoice is valid for the configuration."""
    try:
        root = ET.parse(path(invoice)).getroot()
    except (ET.ParseError, OSError) as e:
        return ["Die Datei ist kein wohlgeformtes XML: %s" % e]
    wanted = re.search(r"config_(\d+)\.(\d+)", path(config))
    ids = [e.text or "" for e in root.findall(GUIDELINE)]
    found = re.search(r"xrechnung_(\d+)\.(\d+)", ids[0]) if ids else None
    if not wanted:
        return ["Keine Version in der Konfiguration %s" % config]
    if not found:
        return ["Keine XRechnung Version in der Spezifikationskennung"]
    if found.groups() != wanted.groups():
        return ["Die XRechnung hat Version %s.%s, die Konfiguration prüft Version %s.%s" % (found.groups() + wanted.groups())]
    return []

def report_xml(errors):
    ET.register_namespace("rep", REP)
    report = ET.Element("{%s}report" % REP, valid=str(not errors).lower())
    scenario = ET.SubElement(report, "{%s}scenarioMatched" % REP)
    step = ET.SubElement(scenario, "{%s}validationStepResult" % REP, id="val-xrechnung", valid=str(not errors).lower())
    for error in errors:
        ET.SubElement(step, "{%s}message" % REP, level="error").text = error
    assessment = ET.SubElement(report, "{%s}assessment" % REP)
    ET.SubElement(assessment, "{%s}accept" % REP if not errors else "{%s}reject" % REP)
    return ET.tostring(report, encoding="unicode")

def page(title, body):
    return "<html><head><meta charset='utf-8'><title>%s</title></head><body><h1>%s</h1>%s</body></html>" % (title, title, body)

def show(name, text):
    """Writes the page into the temp folder and hands it to explorer.exe."""
    target = os.path.join(tempfile.gettempdir(), name)
    with open(target, "w", encoding="utf-8") as f:
        f.write(text)
    subprocess.call(["explorer.exe", target])

def main(mode, args):
    if mode == "silent":
        config, invoice, folder = args
        with open(os.path.join(path(folder), "report.xml"), "w", encoding="utf-8") as f:
            f.write(report_xml(check(config, invoice)))
    elif mode == "report":
        config, invoice = args
        errors = check(config, invoice)
        body = "<p>Konfiguration: %s</p><p>XRechnung: %s</p>" % (html.escape(config), html.escape(invoice))
        body += "<p>Ergebnis: %s</p>" % ("gültig" if not errors else "ungültig")
        body += "".join("<p class='error'>%s</p>" % html.escape(e) for e in errors)
        show("ValidateXRechnung_%s.html" % os.path.basename(path(invoice)), page("Validierungsreport", body))
    else:
        invoice = args[0]
        root = ET.parse(path(invoice)).getroot()
        lines = [t.strip() for t in root.itertext() if t.strip()]
        body = "".join("<p>%s</p>" % html.escape(t) for t in lines)
        show("ViewXRechnung_%s.html" % os.path.basename(path(invoice)), page("XRechnung " + html.escape(os.path.basename(path(invoice))), body))
    return 0

sys.exit(main(sys.argv[1], sys.argv[2:]))
